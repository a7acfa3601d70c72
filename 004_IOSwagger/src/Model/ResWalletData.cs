using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResWalletData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResWalletData {
        /// <summary>
        /// Deserialisation path; Wallet is null when "wallet" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResWalletData() {}
        /// <summary>
        /// Stores Wallet as given; null is allowed.
        /// </summary>
        public ResWalletData(Wallet Wallet = null) {
            this.Wallet = Wallet;
        }

        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Writes "wallet": null when unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
