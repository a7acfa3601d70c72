using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// GiftboxReward
    /// </summary>
    [JsonObject]
    public class GiftboxReward
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public GiftboxReward() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GiftboxReward" /> class.
        /// GiftboxReward
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        /// <param name="Location">Location.</param>
        public GiftboxReward(string Type = default(string), string Code = default(string), int Value = -1, string Location = default(string))
        {
            
            // All fields are stored unchecked. The strings may be null, and Value defaults to -1.
            this.Type = Type;
            this.Code = Code;
            this.Value = Value;
            this.Location = Location;

        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; }

        /// <summary>
        /// Gets or Sets Location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }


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
