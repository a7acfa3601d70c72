using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResSurvivalOfGameData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResSurvivalOfGameData {
        /// <summary>
        /// Deserialisation path; a missing "user_point" leaves UserPoint at 0, not -1.
        /// </summary>
        [JsonConstructorAttribute]
        public ResSurvivalOfGameData() {}
        /// <summary>
        /// UserPoint defaults to -1 with no check, so -1 marks "not given" only on this constructor
        /// path.
        /// </summary>
        public ResSurvivalOfGameData(string Uuid = null, int UserPoint = -1, RewardsOfSurvival Rewards = null, List<CharacterInfo> Characters = null, Wallet Wallet = null) {
            // All five values are stored as given; nulls pass through.
            this.Uuid = Uuid;
            this.UserPoint = UserPoint;
            this.Rewards = Rewards;
            this.Characters = Characters;
            this.Wallet = Wallet;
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
        /// Gets or Sets Rewards
        /// </summary>
        [JsonProperty(PropertyName = "rewards")]
        public RewardsOfSurvival Rewards { get; set; }

        /// <summary>
        /// Gets or Sets Characters
        /// </summary>
        [JsonProperty(PropertyName = "characters")]
        public List<CharacterInfo> Characters { get; set; }

        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Nested objects are written in full; nulls appear as JSON null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
