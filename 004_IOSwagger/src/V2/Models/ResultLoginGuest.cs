/*
 * Holds a guest login result: a token string plus the user, wallet and costume list, each bound by
 * Newtonsoft to its JSON key. ToJson writes the whole set indented.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The data of ResLoginGuest.
    /// </summary>
    [JsonObject]
    public class ResultLoginGuest {
        
        [JsonConstructorAttribute]
        public ResultLoginGuest() {}
        /// <summary>
        /// Takes each part as given, including the caller's costume list instance. Any part left
        /// out stays null and serializes as null.
        /// </summary>
        public ResultLoginGuest(string Token = null, UserInfo User = null, WalletInfo Wallet = null, List<CostumeInfo> Costumes = null) {
            this.Token = Token;
            this.User = User;
            this.Wallet = Wallet;
            this.Costumes = Costumes;
        }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "user")]
        public UserInfo User { get; set; }

        [JsonProperty(PropertyName = "wallet")]
        public WalletInfo Wallet { get; set; }

        [JsonProperty(PropertyName = "costumes")]
        public List<CostumeInfo> Costumes { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
