using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResultLoginGuest
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResultLoginGuest {
        /// <summary>
        /// Deserialisation path; every field stays null when absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResultLoginGuest() {}
        /// <summary>
        /// Holds the same fields as ResultRegistNLogin except Uuid.
        /// </summary>
        public ResultLoginGuest(string Token = null, UserInfo User = null, Wallet Wallet = null, List<CharacterInfo> Characters = null, List<CostumeInfo> Costumes = null) {
            // The token string is stored unvalidated and may be null.
            this.Token = Token;
            this.User = User;
            this.Wallet = Wallet;
            this.Characters = Characters;
            this.Costumes = Costumes;
        }

        /// <summary>
        /// Gets or Sets Token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Gets or Sets User
        /// </summary>
        [JsonProperty(PropertyName = "user")]
        public UserInfo User { get; set; }

        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }

        /// <summary>
        /// Gets or Sets Characters
        /// </summary>
        [JsonProperty(PropertyName = "characters")]
        public List<CharacterInfo> Characters { get; set; }

        /// <summary>
        /// Gets or Sets Costumes
        /// </summary>
        [JsonProperty(PropertyName = "costumes")]
        public List<CostumeInfo> Costumes { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // The output includes Token, so anything that logs it also logs the token.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
