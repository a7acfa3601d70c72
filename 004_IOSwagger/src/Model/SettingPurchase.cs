using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// SettingPurchase
    /// </summary>
    [Serializable]
    [JsonObject]
    public class SettingPurchase {
        /// <summary>
        /// Used for deserialization; a missing "coin" or "ruby" key leaves that balance null.
        /// </summary>
        [JsonConstructorAttribute]
        public SettingPurchase(){}
        /// <summary>
        /// Coin and Ruby share one balance type holding a paid and a free count.
        /// </summary>
        public SettingPurchase(
            SettingpurchaseCoin Coin = null,
            SettingpurchaseCoin Ruby = null
        )
        {
            this.Coin = Coin;
            this.Ruby = Ruby;
        }
        

        /// <summary>
        /// Gets or Sets Coin
        /// </summary>
        [JsonProperty(PropertyName = "coin")]
        public SettingpurchaseCoin Coin { get; set; }

        /// <summary>
        /// Gets or Sets Ruby
        /// </summary>
        [JsonProperty(PropertyName = "ruby")]
        public SettingpurchaseCoin Ruby { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Nested balances are written inline as objects; a null one is written as JSON null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
