using System;
using System.IO;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Type and UserTier are both required, and UserTier is a string here, the same as in the
    /// ranking models.
    /// </summary>
    [JsonObject]
    public class NoticeV3DataTierReward {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NoticeV3DataTierReward" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public NoticeV3DataTierReward() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="NoticeV3DataTierReward" /> class.
        /// </summary>
        /// <param name="Type">Type (required).</param>
        /// <param name="UserTier">UserTier (required).</param>
        public NoticeV3DataTierReward(string Type = null, string UserTier = null) {
            // to ensure "Type" is required (not null)
            if (Type == null) {
                // Checked before UserTier, so Type is the one reported when both are null.
                throw new InvalidDataException("Type is a required property for NoticeV3DataTierReward and cannot be null");
            }
            else {
                this.Type = Type;
            }
            // to ensure "UserTier" is required (not null)
            if (UserTier == null) {
                // An empty string passes, because only null is rejected.
                throw new InvalidDataException("UserTier is a required property for NoticeV3DataTierReward and cannot be null");
            }
            else {
                this.UserTier = UserTier;
            }
        }
        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets UserTier
        /// </summary>
        [JsonProperty(PropertyName = "user_tier")]
        public string UserTier { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Written with the keys "type" and "user_tier".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
