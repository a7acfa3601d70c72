using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Deserialization uses the parameterless constructor, so an absent "item_amount" becomes 0
    /// rather than the -1 default below.
    /// </summary>
    [JsonObject]
    public class InventoryItem {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryItem" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public InventoryItem() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryItem" /> class.
        /// </summary>
        /// <param name="ItemCode">ItemCode.</param>
        /// <param name="ItemAmount">ItemAmount.</param>
        public InventoryItem(string ItemCode = null, int ItemAmount = (int) -1) {
            this.ItemCode = ItemCode;
            // ItemAmount is -1 when the caller omitted it, which sets it apart from a real amount
            // of 0.
            this.ItemAmount = ItemAmount;
        }
        
        /// <summary>
        /// Gets or Sets ItemCode
        /// </summary>
        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// Gets or Sets ItemAmount
        /// </summary>
        [JsonProperty(PropertyName = "item_amount")]
        public int ItemAmount { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON; the ISO date setting has no effect because every field is a string or
            // int.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
