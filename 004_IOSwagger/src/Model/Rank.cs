using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Leaderboard entry in which every field is required.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Rank
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Rank" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Rank()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rank" /> class.
        /// Initializes a new instance of the <see cref="Rank" />class.
        /// </summary>
        /// <param name="Uuid">Uuid (required).</param>
        /// <param name="Nickname">Nickname (required).</param>
        /// <param name="ClanName">ClanName (required).</param>
        /// <param name="ClanIcon">ClanIcon (required).</param>
        /// <param name="UserPoint">UserPoint (required).</param>
        /// <param name="UserTier">UserTier (required).</param>
        public Rank(string Uuid = null, string Nickname = null, string ClanName = null, string ClanIcon = null, int UserPoint = -1, string UserTier = null)
        {
            // to ensure "Uuid" is required (not null)
            if (Uuid == null)
            { 
                // Checks run in parameter order and stop at the first missing field, so the
                // message names only that field.
                throw new InvalidDataException("Uuid is a required property for Rank and cannot be null");
            }
            else
            {
                this.Uuid = Uuid;
            }
            // to ensure "Nickname" is required (not null)
            if (Nickname == null)
            { 
                // Only null is refused; an empty nickname passes.
                throw new InvalidDataException("Nickname is a required property for Rank and cannot be null");
            }
            else
            {
                this.Nickname = Nickname;
            }
            // to ensure "ClanName" is required (not null)
            if (ClanName == null)
            { 
                // A user without a clan must still send a non-null name, such as an empty string,
                // or construction fails.
                throw new InvalidDataException("ClanName is a required property for Rank and cannot be null");
            }
            else
            {
                this.ClanName = ClanName;
            }
            // to ensure "ClanIcon" is required (not null)
            if (ClanIcon == null)
            { 
                // Same rule as ClanName: null is rejected, an empty string is accepted.
                throw new InvalidDataException("ClanIcon is a required property for Rank and cannot be null");
            }
            else
            {
                this.ClanIcon = ClanIcon;
            }
            // to ensure "UserPoint" is required (not -1)
            if (UserPoint == -1)
            { 
                // -1 is the "not supplied" marker, so a score of exactly -1 is refused; 0 and
                // other negatives pass.
                throw new InvalidDataException("UserPoint is a required property for Rank and cannot be null");
            }
            else
            {
                this.UserPoint = UserPoint;
            }
            // to ensure "UserTier" is required (not null)
            if (UserTier == null)
            { 
                // The tier is free text; any non-null value is accepted.
                throw new InvalidDataException("UserTier is a required property for Rank and cannot be null");
            }
            else
            {
                this.UserTier = UserTier;
            }
            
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
        /// Objects from deserialisation skip these checks, so missing fields can still appear as
        /// null or 0 here.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
