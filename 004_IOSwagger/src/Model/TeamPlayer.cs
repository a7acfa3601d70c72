using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// TeamPlayer
    /// </summary>
    [Serializable]
    [JsonObject]
    public class TeamPlayer {

        /// <summary>
        /// Deserialization path; missing ints become 0 and Uuid or Group stay null.
        /// </summary>
        [JsonConstructorAttribute]
        public TeamPlayer(){}
        /// <summary>
        /// Nothing is checked. Each int defaults to -1 when omitted in code, so an IsWin of -1
        /// means "not given", not a result.
        /// </summary>
        public TeamPlayer(
            string Uuid = null,
            int Character = -1,
            int BattlePoint = -1,
            int KillCount = -1,
            int IsWin = -1,
            int Rank = -1,
            string Group = null
        )
        { 
            this.Uuid = Uuid;
            this.Character = Character;
            this.BattlePoint = BattlePoint;
            this.KillCount = KillCount;
            // IsWin is an int on the wire under the mixed-case key "isWin", not a bool. Any number
            // is accepted.
            this.IsWin = IsWin;
            this.Rank = Rank;
            this.Group = Group;
        }
        

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Gets or Sets Character
        /// </summary>
        [JsonProperty(PropertyName = "character")]
        public int Character { get; set; }

        /// <summary>
        /// Gets or Sets BattlePoint
        /// </summary>
        [JsonProperty(PropertyName = "battle_point")]
        public int BattlePoint { get; set; }

        /// <summary>
        /// Gets or Sets KillCount
        /// </summary>
        [JsonProperty(PropertyName = "kill_count")]
        public int KillCount { get; set; }

        /// <summary>
        /// Gets or Sets IsWin
        /// </summary>
        [JsonProperty(PropertyName = "isWin")]
        public int IsWin { get; set; }

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or Sets Group
        /// </summary>
        [JsonProperty(PropertyName = "group")]
        public string Group { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Mixed key styles such as "battle_point" and "isWin" must match the server exactly,
            // or the value reads as 0.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
