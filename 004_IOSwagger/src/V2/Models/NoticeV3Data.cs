using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// TierReward must not be null when built in code; an empty list is accepted.
    /// </summary>
    [JsonObject]
    public class NoticeV3Data {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NoticeV3Data" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public NoticeV3Data() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="NoticeV3Data" /> class.
        /// </summary>
        /// <param name="TierReward">TierReward (required).</param>
        public NoticeV3Data(List<NoticeV3DataTierReward> TierReward = null) {
            // to ensure "TierReward" is required (not null)
            if (TierReward == null) {
                throw new InvalidDataException("TierReward is a required property for NoticeV3Data and cannot be null");
            }
            else {
                // The list is stored by reference, not copied.
                this.TierReward = TierReward;
            }
        }
        
        /// <summary>
        /// Gets or Sets TierReward
        /// </summary>
        [JsonProperty(PropertyName = "tier_reward")]
        public List<NoticeV3DataTierReward> TierReward { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // An instance made by deserialization can still have a null TierReward when the key is
            // missing.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
