using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Property names map to the snake-case keys "location", "code" and "value"; renaming a C#
    /// property leaves the JSON unchanged, but editing PropertyName breaks the exchange with the
    /// server.
    /// </summary>
    [JsonObject]
    public class ItemConsumption {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemConsumption" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ItemConsumption() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemConsumption" /> class.
        /// </summary>
        /// <param name="Location">Location.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        public ItemConsumption(string Location = null, string Code = null, int Value = (int) -1) {
            this.Location = Location;
            this.Code = Code;
            // Value is -1 when omitted; a Location or Code that is omitted stays null and is still
            // serialized as null.
            this.Value = Value;
        }
        
        /// <summary>
        /// Gets or Sets Location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }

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
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Null properties are written as explicit JSON nulls because no NullValueHandling is
            // set.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
