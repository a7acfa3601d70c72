using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResultRegistNLogin
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResultRegistNLogin {
        /// <summary>
        /// Deserialisation path; any field missing from the response stays null.
        /// </summary>
        [JsonConstructorAttribute]
        public ResultRegistNLogin() {}
        /// <summary>
        /// ResultLoginGuest with an extra Uuid; both ResRegistGuest and ResRegistNLogin carry this
        /// type.
        /// </summary>
        public ResultRegistNLogin(string Uuid = null, string Token = null, UserInfo User = null, Wallet Wallet = null, List<CharacterInfo> Characters = null, List<CostumeInfo> Costumes = null) {
            // No field is validated; nulls pass through.
            this.Uuid = Uuid;
            this.Token = Token;
            this.User = User;
            this.Wallet = Wallet;
            this.Characters = Characters;
            this.Costumes = Costumes;
        }

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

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
            // Output includes both Uuid and Token in clear text.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
