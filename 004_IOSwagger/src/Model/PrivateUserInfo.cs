using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Private User info
    /// </summary>
    [Serializable]
    [JsonObject]
    public class PrivateUserInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateUserInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PrivateUserInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateUserInfo" /> class.
        /// Initializes a new instance of the <see cref="PrivateUserInfo" />class.
        /// </summary>
        /// <param name="User">User.</param>
        /// <param name="Wallet">Wallet.</param>
        public PrivateUserInfo(UserInfo User = null, Wallet Wallet = null)
        {
            this.User = User;
            // Both parts are optional and held by reference; null values serialise as null.
            this.Wallet = Wallet;
        }

        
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
        /// Nested user and wallet objects use their own property names when serialised.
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
