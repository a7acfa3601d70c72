using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Newtonsoft builds this through the parameterless constructor marked below and fills
    /// properties by setter, so the defaulting constructor never runs during deserialization and a
    /// missing "value" arrives as 0, not -1.
    /// </summary>
    [JsonObject]
    public class InventoryconsumeItems {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryconsumeItems" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public InventoryconsumeItems() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryconsumeItems" /> class.
        /// </summary>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        public InventoryconsumeItems(string Code = null, int Value = (int) -1) {
            this.Code = Code;
            // Value defaults to -1 only through this constructor, so -1 here means no value was
            // given.
            this.Value = Value;
        }
        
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
            // Indented output with ISO dates; this class has no date fields, so the setting
            // changes nothing here.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
