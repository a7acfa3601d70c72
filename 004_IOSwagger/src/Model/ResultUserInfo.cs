using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResultUserInfo
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResultUserInfo {
        /// <summary>
        /// Json.NET uses this; User is null when "user" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResultUserInfo() {}
        /// <summary>
        /// Stores User as given, null included.
        /// </summary>
        public ResultUserInfo(UserInfo User = null) {
            this.User = User;
        }

        /// <summary>
        /// Gets or Sets User
        /// </summary>
        [JsonProperty(PropertyName = "user")]
        public UserInfo User { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Writes "user": null when unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
