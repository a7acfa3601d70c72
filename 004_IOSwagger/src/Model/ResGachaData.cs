using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResGachaData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGachaData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGachaData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGachaData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGachaData" /> class.
        /// </summary>
        /// <param name="Gacha">Gacha.</param>
        /// <param name="Take">Take.</param>
        /// <param name="Wallet">Wallet.</param>
        public ResGachaData(GachaInfo Gacha = null, TakeInfo Take = null, Wallet Wallet = null) {
            // Gacha, Take and Wallet are each optional and stored by reference. Any of them may be
            // null, and readers must check each one separately.
            this.Gacha = Gacha;
            this.Take = Take;
            this.Wallet = Wallet;
        }


        /// <summary>
        /// Gets or Sets Gacha
        /// </summary>
        [JsonProperty(PropertyName = "gacha")]
        public GachaInfo Gacha { get; set; }

        /// <summary>
        /// Gets or Sets Take
        /// </summary>
        [JsonProperty(PropertyName = "take")]
        public TakeInfo Take { get; set; }

        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }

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
