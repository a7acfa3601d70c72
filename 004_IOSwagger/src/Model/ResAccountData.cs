using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Account data
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResAccountData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccountData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResAccountData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccountData" /> class.
        /// Initializes a new instance of the <see cref="ResAccountData" />class.
        /// </summary>
        /// <param name="Token">Token.</param>
        /// <param name="AccountIdx">AccountIdx.</param>
        public ResAccountData(string Token = null, string AccountIdx = null)
        {
            this.Token = Token;
            // Both fields are optional and may be null, e.g. in an error response.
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
        public string AccountIdx { get; set; }

        /// <summary>
        /// Serialises token and account_idx.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
