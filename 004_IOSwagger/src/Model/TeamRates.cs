using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// TeamRates
    /// </summary>
    [Serializable]
    [JsonObject]
    public class TeamRates {

        /// <summary>
        /// Reading JSON, a missing "A" or "B" key leaves that rate at 0.
        /// </summary>
        [JsonConstructorAttribute]
        public TeamRates(){}
        /// <summary>
        /// A and B default to -1 when built in code; no range is enforced.
        /// </summary>
        public TeamRates(
            int A = -1,
            int B = -1
        )
        { 
            this.A = A;
            this.B = B;
        }
        

        /// <summary>
        /// Gets or Sets A
        /// </summary>
        [JsonProperty(PropertyName = "A")]
        public int A { get; set; }

        /// <summary>
        /// Gets or Sets B
        /// </summary>
        [JsonProperty(PropertyName = "B")]
        public int B { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Keys are the upper-case "A" and "B", matching the property names.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
