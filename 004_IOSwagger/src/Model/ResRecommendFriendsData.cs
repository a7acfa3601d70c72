using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRecommendFriendsData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRecommendFriendsData {
        /// <summary>
        /// Json.NET uses this; Friends stays null when "friends" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRecommendFriendsData() {}
        /// <summary>
        /// The list reference is stored as given; a null argument leaves Friends null.
        /// </summary>
        public ResRecommendFriendsData(List<UserInfo> Friends = null) {
            this.Friends = Friends;
        }

        /// <summary>
        /// Gets or Sets Friends
        /// </summary>
        [JsonProperty(PropertyName = "friends")]
        public List<UserInfo> Friends { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // An unset Friends appears as "friends": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
