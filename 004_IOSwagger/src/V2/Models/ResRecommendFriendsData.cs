/*
 * Holds the friends list that sits under the recommended-friends reply's data key, bound to the
 * friends JSON key and printed indented by ToJson.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The data of ResRecommendFriends.
    /// </summary>
    [JsonObject]
    public class ResRecommendFriendsData {
        
        [JsonConstructorAttribute]
        public ResRecommendFriendsData() {}
        /// <summary>
        /// Stores the given list itself, not a copy; null means no list at all.
        /// </summary>
        public ResRecommendFriendsData(List<UserInfo> Friends = null) {
            this.Friends = Friends;
        }

        [JsonProperty(PropertyName = "friends")]
        public List<UserInfo> Friends { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
