using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Wallet
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Wallet {

        /// <summary>
        /// Deserialization path; every missing balance reads as 0.
        /// </summary>
        [JsonConstructorAttribute]
        public Wallet(){}
        /// <summary>
        /// Built in code, each omitted balance is -1, which lets code tell "not given" from a real
        /// zero. That difference is lost for objects read from JSON.
        /// </summary>
        public Wallet(
            int CashRuby = -1,
            int FreeRuby = -1,
            int Coin = -1,
            int Ticket = -1,
            int MedalTier01 = -1,
            int MedalTier02 = -1,
            int MedalTier03 = -1
        )
        {
            // No check keeps balances non-negative, and CashRuby and FreeRuby are stored
            // separately without a total.
            this.CashRuby = CashRuby;
            this.FreeRuby = FreeRuby;
            this.Coin = Coin;
            this.Ticket = Ticket;
            this.MedalTier01 = MedalTier01;
            this.MedalTier02 = MedalTier02;
            this.MedalTier03 = MedalTier03;
        }
        

        /// <summary>
        /// Gets or Sets CashRuby
        /// </summary>
        [JsonProperty(PropertyName = "cash_ruby")]
        public int CashRuby { get; set; }

        /// <summary>
        /// Gets or Sets FreeRuby
        /// </summary>
        [JsonProperty(PropertyName = "free_ruby")]
        public int FreeRuby { get; set; }

        /// <summary>
        /// Gets or Sets Coin
        /// </summary>
        [JsonProperty(PropertyName = "coin")]
        public int Coin { get; set; }

        /// <summary>
        /// Gets or Sets Ticket
        /// </summary>
        [JsonProperty(PropertyName = "ticket")]
        public int Ticket { get; set; }

        /// <summary>
        /// Gets or Sets MedalTier01
        /// </summary>
        [JsonProperty(PropertyName = "medal_tier01")]
        public int MedalTier01 { get; set; }

        /// <summary>
        /// Gets or Sets MedalTier02
        /// </summary>
        [JsonProperty(PropertyName = "medal_tier02")]
        public int MedalTier02 { get; set; }

        /// <summary>
        /// Gets or Sets MedalTier03
        /// </summary>
        [JsonProperty(PropertyName = "medal_tier03")]
        public int MedalTier03 { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Writes all seven balances, including -1 defaults, under snake_case keys such as
            // "medal_tier01".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
