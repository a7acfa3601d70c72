using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Token is stored as a plain string, and ToJson prints it, so the printed output contains the
    /// token.
    /// </summary>
    [JsonObject]
    public class ResAccountData {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccountData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResAccountData() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccountData" /> class.
        /// </summary>
        /// <param name="Token">Token.</param>
        /// <param name="AccountIdx">AccountIdx.</param>
        public ResAccountData(string Token = null, int AccountIdx = (int) -1) {
            this.Token = Token;
            // AccountIdx is -1 when omitted in code.
            this.AccountIdx = AccountIdx;
        }
        
        /// <summary>
        /// Gets or Sets Token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Gets or Sets AccountIdx
        /// </summary>
        [JsonProperty(PropertyName = "account_idx")]
        public int AccountIdx { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output includes the token value.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
