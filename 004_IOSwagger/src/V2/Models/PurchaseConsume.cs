using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Keys are "code" and "value", the same as in InventoryconsumeItems.
    /// </summary>
    [JsonObject]
    public class PurchaseConsume {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseConsume" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PurchaseConsume() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseConsume" /> class.
        /// </summary>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        public PurchaseConsume(string Code = null, int Value = (int) -1) {
            this.Code = Code;
            // Value is -1 when the caller omitted it.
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
            // Indented output; the date setting has no effect here.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
