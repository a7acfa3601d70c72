/*
 * Holds the one UserInfo that sits under ResUserInfo's data key, bound to the user JSON key and
 * printed indented by ToJson.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The data of ResUserInfo.
    /// </summary>
    [JsonObject]
    public class ResUserInfoData {
        
        [JsonConstructorAttribute]
        public ResUserInfoData() {}
        /// <summary>
        /// Keeps the given UserInfo reference. Null leaves User empty, and ToJson writes user:
        /// null.
        /// </summary>
        public ResUserInfoData(UserInfo User = null) {
            this.User = User;
        }

        [JsonProperty(PropertyName = "user")]
        public UserInfo User { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
