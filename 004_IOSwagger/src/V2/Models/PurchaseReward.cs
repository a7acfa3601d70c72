using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The JSON shape is the same as MissionReward: type, code, value, location.
    /// </summary>
    [JsonObject]
    public class PurchaseReward {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseReward" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PurchaseReward() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseReward" /> class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        /// <param name="Location">Location.</param>
        public PurchaseReward(string Type = null, string Code = null, int Value = (int) -1, string Location = null) {
            this.Type = Type;
            this.Code = Code;
            this.Value = Value;
            // Only Value has a sentinel of -1; the strings default to null.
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
            // Null strings are written as explicit JSON nulls.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
