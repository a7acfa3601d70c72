using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResSearchFriendData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResSearchFriendData {
        /// <summary>
        /// Deserialisation path; User is null when "user" is absent from the response.
        /// </summary>
        [JsonConstructorAttribute]
        public ResSearchFriendData() {}
        /// <summary>
        /// A null User is stored as given, with no check.
        /// </summary>
        public ResSearchFriendData(UserInfo User = null) {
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
            // Writes "user": null when User is unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
