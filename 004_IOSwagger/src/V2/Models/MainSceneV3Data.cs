using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Buildings may be null, but TierReward and NewCount must not be null when built in code; JSON
    /// deserialization skips these checks because it uses the parameterless constructor.
    /// </summary>
    [JsonObject]
    public class MainSceneV3Data {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MainSceneV3Data" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public MainSceneV3Data() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="MainSceneV3Data" /> class.
        /// </summary>
        /// <param name="Buildings">Buildings.</param>
        /// <param name="TierReward">TierReward (required).</param>
        /// <param name="NewCount">NewCount (required).</param>
        public MainSceneV3Data(List<BuildingListV3Data> Buildings = null, List<NoticeV3DataTierReward> TierReward = null, List<NewCountV3DataNewCount> NewCount = null) {
            // to ensure "TierReward" is required (not null)
            if (TierReward == null) {
                // Both required lists are checked before any property is assigned, so a throw
                // leaves no partly built object behind.
                throw new InvalidDataException("TierReward is a required property for MainSceneV3Data and cannot be null");
            }
            else {
                this.TierReward = TierReward;
            }
            // to ensure "NewCount" is required (not null)
            if (NewCount == null) {
                throw new InvalidDataException("NewCount is a required property for MainSceneV3Data and cannot be null");
            }
            else {
                this.NewCount = NewCount;
            }
            // Buildings is optional, so null is stored as is and then serialized as "buildings":
            // null.
            this.Buildings = Buildings;
        }
        
        /// <summary>
        /// Gets or Sets Buildings
        /// </summary>
        [JsonProperty(PropertyName = "buildings")]
        public List<BuildingListV3Data> Buildings { get; set; }

        /// <summary>
        /// Gets or Sets TierReward
        /// </summary>
        [JsonProperty(PropertyName = "tier_reward")]
        public List<NoticeV3DataTierReward> TierReward { get; set; }

        /// <summary>
        /// Gets or Sets NewCount
        /// </summary>
        [JsonProperty(PropertyName = "new_count")]
        public List<NewCountV3DataNewCount> NewCount { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Nested lists are serialized in full with the same indented settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
