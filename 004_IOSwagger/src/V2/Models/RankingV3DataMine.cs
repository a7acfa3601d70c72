using System;
using System.IO;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Only UserTier is checked; UserPoint and Rank are marked required in the docs above but are
    /// stored without checking, so -1 can pass.
    /// </summary>
    [JsonObject]
    public class RankingV3DataMine {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataMine" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public RankingV3DataMine() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataMine" /> class.
        /// </summary>
        /// <param name="UserPoint">UserPoint (required).</param>
        /// <param name="UserTier">UserTier (required).</param>
        /// <param name="Rank">Rank (required).</param>
        public RankingV3DataMine(int UserPoint = (int) -1, string UserTier = null, int Rank = (int) -1) {
            // to ensure "UserTier" is required (not null)
            if (UserTier == null) {
                // The exception is thrown before any property is set.
                throw new InvalidDataException("UserTier is a required property for RankingV3DataMine and cannot be null");
            }
            else {
                this.UserTier = UserTier;
            }
            this.UserPoint = UserPoint;
            // Rank may remain at its -1 default.
            this.Rank = Rank;
        }
        
        /// <summary>
        /// Gets or Sets UserPoint
        /// </summary>
        [JsonProperty(PropertyName = "user_point")]
        public int UserPoint { get; set; }

        /// <summary>
        /// Gets or Sets UserTier
        /// </summary>
        [JsonProperty(PropertyName = "user_tier")]
        public string UserTier { get; set; }

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Written with the keys "user_point", "user_tier" and "rank".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
