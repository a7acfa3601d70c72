using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// This type has the same shape and JSON keys as PurchaseReward, yet the two are separate types
    /// and are not interchangeable at compile time.
    /// </summary>
    [JsonObject]
    public class MissionReward {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MissionReward" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public MissionReward() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="MissionReward" /> class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        /// <param name="Location">Location.</param>
        public MissionReward(string Type = null, string Code = null, int Value = (int) -1, string Location = null) {
            this.Type = Type;
            this.Code = Code;
            this.Value = Value;
            // Only Value gets a sentinel (-1); the omitted strings stay null.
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
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output key order follows the property declaration order: type, code, value,
            // location.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
