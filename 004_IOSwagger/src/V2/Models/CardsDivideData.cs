using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// CardsDivideData
    /// </summary>
    [JsonObject]
    public class CardsDivideData
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public CardsDivideData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CardsDivideData" /> class.
        /// CardsDivideData
        /// </summary>
        /// <param name="Hit">Hit.</param>
        /// <param name="Behitted">Behitted.</param>
        /// <param name="Assist">Assist.</param>
        /// <param name="Run">Run.</param>
        public CardsDivideData(int Hit = -1, int Behitted = -1, int Assist = -1, int Run = -1)
        {
            
            // All four counters default to -1 when omitted, which lets an unset counter be told
            // apart from a real count of 0. No range is enforced.
            this.Hit = Hit;
            this.Behitted = Behitted;
            this.Assist = Assist;
            // Every field is stored unchecked, so negative values other than -1 are also kept.
            this.Run = Run;

        }

        /// <summary>
        /// Gets or Sets Hit
        /// </summary>
        [JsonProperty(PropertyName = "hit")]
        public int Hit { get; set; }

        /// <summary>
        /// Gets or Sets Behitted
        /// </summary>
        [JsonProperty(PropertyName = "behitted")]
        public int Behitted { get; set; }

        /// <summary>
        /// Gets or Sets Assist
        /// </summary>
        [JsonProperty(PropertyName = "assist")]
        public int Assist { get; set; }

        /// <summary>
        /// Gets or Sets Run
        /// </summary>
        [JsonProperty(PropertyName = "run")]
        public int Run { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect because there are no
            // DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
