using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// FriendsRequest
    /// </summary>
    [JsonObject]
    public class FriendsRequest
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public FriendsRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FriendsRequest" /> class.
        /// FriendsRequest
        /// </summary>
        /// <param name="UserInfo">UserInfo.</param>
        /// <param name="CreatedAt">생성일시.</param>
        /// <param name="UpdateAt">수정일시.</param>
        public FriendsRequest(UserInfo UserInfo = default(UserInfo), string CreatedAt = default(string), string UpdateAt = default(string))
        {
            
            // UserInfo may be null and is stored by reference.
            this.UserInfo = UserInfo;
            this.CreatedAt = CreatedAt;
            // The timestamps are plain strings and their format is not checked.
            this.UpdateAt = UpdateAt;

        }

        /// <summary>
        /// Gets or Sets UserInfo
        /// </summary>
        [JsonProperty(PropertyName = "userInfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// 생성일시
        /// </summary>
        /// <value>생성일시</value>
        [JsonProperty(PropertyName = "created_at")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// 수정일시
        /// </summary>
        /// <value>수정일시</value>
        [JsonProperty(PropertyName = "update_at")]
        public string UpdateAt { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The dates are strings, so the ISO date setting leaves
            // them unchanged.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
