using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// TeambattlePlayerInfo
    /// </summary>
    [Serializable]
    [JsonObject]
    public class TeambattlePlayerInfo {

        /// <summary>
        /// Deserialization path; missing user_point reads as 0 and nested objects stay null.
        /// </summary>
        [JsonConstructorAttribute]
        public TeambattlePlayerInfo(){}
        /// <summary>
        /// No field is required. UserPoint -1 marks "not given" when built in code, and the nested
        /// Wallet, Rewards and Character are kept by reference.
        /// </summary>
        public TeambattlePlayerInfo(
            string Uuid = null,
            int UserPoint = -1,
            Wallet Wallet = null,
            RewardsOfSurvival Rewards = null,
            CharacterInfo Character = null
        )
        { 
            this.Uuid = Uuid;
            this.UserPoint = UserPoint;
            // Wallet's own ints default to -1 only when built in code; a Wallet read from JSON has
            // 0 in missing fields.
            this.Wallet = Wallet;
            this.Rewards = Rewards;
            this.Character = Character;
        }
        

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Gets or Sets UserPoint
        /// </summary>
        [JsonProperty(PropertyName = "user_point")]
        public int UserPoint { get; set; }

        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }

        /// <summary>
        /// Gets or Sets Rewards
        /// </summary>
        [JsonProperty(PropertyName = "rewards")]
        public RewardsOfSurvival Rewards { get; set; }

        /// <summary>
        /// Gets or Sets Character
        /// </summary>
        [JsonProperty(PropertyName = "character")]
        public CharacterInfo Character { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Nested Wallet, Rewards and Character are written in full inside this object.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
