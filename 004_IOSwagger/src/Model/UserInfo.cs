using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// UserInfo
    /// </summary>
    [Serializable]
    [JsonObject]
    public class UserInfo {

        /// <summary>
        /// JSON input comes through here, so missing counts read as 0, not -1.
        /// </summary>
        [JsonConstructorAttribute]
        public UserInfo(){}
        /// <summary>
        /// No field is required. Ints default to -1 when omitted in code, and strings and
        /// LeaderCharacter to null.
        /// </summary>
        public UserInfo(
            string Uuid = null,
            string Nickname = null,
            int Icon = -1,
            string ClanName = null,
            string ClanIcon = null,
            int UserPoint = -1,
            string UserTier = null,
            int VictoriesOfOccupy = -1,
            int VictoriesOfSurvival = -1,
            string LoggedinAt = null,
            CharacterInfo LeaderCharacter = null
        )
        { 
            this.Uuid = Uuid;
            this.Nickname = Nickname;
            // Icon is a number while ClanIcon is a string; keep both types when mapping server
            // data.
            this.Icon = Icon;
            this.ClanName = ClanName;
            this.ClanIcon = ClanIcon;
            this.UserPoint = UserPoint;
            this.UserTier = UserTier;
            this.VictoriesOfOccupy = VictoriesOfOccupy;
            this.VictoriesOfSurvival = VictoriesOfSurvival;
            // LoggedinAt stays a raw string and is not parsed. The ISO date setting in ToJson has
            // no effect on it because it is not a DateTime.
            this.LoggedinAt = LoggedinAt;
            // Kept by reference; no copy is made.
            this.LeaderCharacter = LeaderCharacter;
        }
        

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Gets or Sets Nickname
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// Gets or Sets Icon
        /// </summary>
        [JsonProperty(PropertyName = "icon")]
        public int Icon { get; set; }

        /// <summary>
        /// Gets or Sets ClanName
        /// </summary>
        [JsonProperty(PropertyName = "clan_name")]
        public string ClanName { get; set; }

        /// <summary>
        /// Gets or Sets ClanIcon
        /// </summary>
        [JsonProperty(PropertyName = "clan_icon")]
        public string ClanIcon { get; set; }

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
        /// Gets or Sets VictoriesOfOccupy
        /// </summary>
        [JsonProperty(PropertyName = "victories_of_occupy")]
        public int VictoriesOfOccupy { get; set; }

        /// <summary>
        /// Gets or Sets VictoriesOfSurvival
        /// </summary>
        [JsonProperty(PropertyName = "victories_of_survival")]
        public int VictoriesOfSurvival { get; set; }

        /// <summary>
        /// Gets or Sets LoggedinAt
        /// </summary>
        [JsonProperty(PropertyName = "loggedin_at")]
        public string LoggedinAt { get; set; }

        /// <summary>
        /// Gets or Sets LeaderCharacter
        /// </summary>
        [JsonProperty(PropertyName = "leader_character")]
        public CharacterInfo LeaderCharacter { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // All ints are always written. A profile read with missing counts writes them back as
            // 0.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
