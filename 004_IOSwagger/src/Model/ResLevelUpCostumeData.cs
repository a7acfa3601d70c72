using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResLevelUpCostumeData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResLevelUpCostumeData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResLevelUpCostumeData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResLevelUpCostumeData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResLevelUpCostumeData" /> class.
        /// </summary>
        /// <param name="Wallet">Wallet.</param>
        /// <param name="Costume">Costume.</param>
        public ResLevelUpCostumeData(Wallet Wallet = null, CostumeInfo Costume = null) {
            // Both are stored by reference and may be null. This type is also the payload of
            // ResEvolveCostume, so any change here affects both replies.
            this.Wallet = Wallet;
            this.Costume = Costume;
        }


        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }

        /// <summary>
        /// Gets or Sets Costume
        /// </summary>
        [JsonProperty(PropertyName = "costume")]
        public CostumeInfo Costume { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Null members are written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
