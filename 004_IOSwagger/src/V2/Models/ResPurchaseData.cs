/*
 * Holds the purchase payload nested under ResPurchase's data key: the product id plus the reward
 * and consume lists, each read from and written to its JSON key through Newtonsoft.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The data of ResPurchase.
    /// </summary>
    [JsonObject]
    public class ResPurchaseData {
        
        [JsonConstructorAttribute]
        public ResPurchaseData() {}
        /// <summary>
        /// Keeps the caller's list instances as given. A null list stays null, and ToJson writes it
        /// as null.
        /// </summary>
        public ResPurchaseData(string ProductId = null, List<PurchaseReward> Reward = null, List<PurchaseConsume> Consume = null) {
            this.ProductId = ProductId;
            this.Reward = Reward;
            this.Consume = Consume;
        }

        [JsonProperty(PropertyName = "product_id")]
        public string ProductId { get; set; }

        [JsonProperty(PropertyName = "reward")]
        public List<PurchaseReward> Reward { get; set; }

        [JsonProperty(PropertyName = "consume")]
        public List<PurchaseConsume> Consume { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
