using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Friends Request
    /// </summary>
    [Serializable]
    [JsonObject]
    public class FriendsRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FriendsRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public FriendsRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FriendsRequest" /> class.
        /// Initializes a new instance of the <see cref="FriendsRequest" />class.
        /// </summary>
        /// <param name="UserInfo">UserInfo.</param>
        /// <param name="CreatedAt">CreatedAt.</param>
        /// <param name="UpdateAt">UpdateAt.</param>
        public FriendsRequest(UserInfo UserInfo = null, string CreatedAt = null, string UpdateAt = null)
        {
            this.UserInfo = UserInfo;
            this.CreatedAt = CreatedAt;
            // All fields are optional; the dates are plain strings, so no date parsing or ISO
            // formatting applies.
            this.UpdateAt = UpdateAt;
        }

        
        /// <summary>
        /// Gets or Sets UserInfo
        /// </summary>
        [JsonProperty(PropertyName = "userInfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// Gets or Sets CreatedAt
        /// </summary>
        [JsonProperty(PropertyName = "created_at")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Gets or Sets UpdateAt
        /// </summary>
        [JsonProperty(PropertyName = "update_at")]
        public string UpdateAt { get; set; }

        /// <summary>
        /// The user key is "userInfo" in camel case while the dates use snake case.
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
