using System;
using System.IO;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// All six fields are checked when built in code, in declaration order; deserialization skips
    /// every check and leaves absent ints at 0.
    /// </summary>
    [JsonObject]
    public class RankingV3DataUser {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataUser" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public RankingV3DataUser() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataUser" /> class.
        /// </summary>
        /// <param name="UserIdx">UserIdx (required).</param>
        /// <param name="Nickname">Nickname (required).</param>
        /// <param name="UserIcon">UserIcon (required).</param>
        /// <param name="UserPoint">UserPoint (required).</param>
        /// <param name="UserTier">UserTier (required).</param>
        /// <param name="Rank">Rank (required).</param>
        public RankingV3DataUser(int UserIdx = (int) -1, string Nickname = null, int UserIcon = (int) -1, int UserPoint = (int) -1, string UserTier = null, int Rank = (int) -1) {
            // to ensure "UserIdx" is required (not null)
            if (UserIdx == -1) {
                // A UserIdx of -1 throws; 0 and every other value pass.
                throw new InvalidDataException("UserIdx is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.UserIdx = UserIdx;
            }
            // to ensure "Nickname" is required (not null)
            if (Nickname == null) {
                throw new InvalidDataException("Nickname is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.Nickname = Nickname;
            }
            // to ensure "UserIcon" is required (not null)
            if (UserIcon == -1) {
                // UserIcon is an int, so its "missing" marker is -1, not null.
                throw new InvalidDataException("UserIcon is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.UserIcon = UserIcon;
            }
            // to ensure "UserPoint" is required (not null)
            if (UserPoint == -1) {
                // Because -1 is treated as missing, a UserPoint that really is -1 cannot be built
                // here.
                throw new InvalidDataException("UserPoint is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.UserPoint = UserPoint;
            }
            // to ensure "UserTier" is required (not null)
            if (UserTier == null) {
                throw new InvalidDataException("UserTier is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.UserTier = UserTier;
            }
            // to ensure "Rank" is required (not null)
            if (Rank == -1) {
                // Rank is checked last, so it is named only when all the earlier fields are
                // present.
                throw new InvalidDataException("Rank is a required property for RankingV3DataUser and cannot be null");
            }
            else {
                this.Rank = Rank;
            }
        }
        
        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }

        /// <summary>
        /// Gets or Sets Nickname
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// Gets or Sets UserIcon
        /// </summary>
        [JsonProperty(PropertyName = "user_icon")]
        public int UserIcon { get; set; }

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
            // Written with snake-case keys, "user_idx" through "rank".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
