using System;
using System.Collections.Generic;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// TeambattleResultOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class TeambattleResultOfGame {
        /// <summary>
        /// JSON input skips the null checks below, so Winner, TeamRates or Players can be null
        /// after reading.
        /// </summary>
        [JsonConstructorAttribute]
        public TeambattleResultOfGame(){}
        /// <summary>
        /// All three arguments are required and checked in order: Winner, then TeamRates, then
        /// Players. The first null throws InvalidDataException.
        /// </summary>
        public TeambattleResultOfGame(
            string Winner = null,
            TeamRates TeamRates = null,
            List<TeamPlayer> Players = null
        )
        { 
            // to ensure "Winner" is required (not null)
            if (Winner == null)
            {
                // Winner is a free string here. Only null is rejected; an empty string passes.
                throw new System.IO.InvalidDataException("Winner is a required property for TeambattleResultOfGame and cannot be null");
            }
            else
            {
                this.Winner = Winner;
            }

            // to ensure "TeamRates" is required (not null)
            if (TeamRates == null)
            {
                throw new System.IO.InvalidDataException("TeamRates is a required property for TeambattleResultOfGame and cannot be null");
            }
            else
            {
                // TeamRates is kept by reference, and its A and B values are not checked.
                this.TeamRates = TeamRates;
            }

            // to ensure "Players" is required (not null)
            if (Players == null)
            {
                throw new System.IO.InvalidDataException("Players is a required property for TeambattleResultOfGame and cannot be null");
            }
            else
            {
                // An empty Players list passes; only null throws.
                this.Players = Players;
            }
        }
        

        /// <summary>
        /// Gets or Sets Winner
        /// </summary>
        [JsonProperty(PropertyName = "winner")]
        public string Winner { get; set; }

        /// <summary>
        /// Gets or Sets TeamRates
        /// </summary>
        [JsonProperty(PropertyName = "team_rates")]
        public TeamRates TeamRates { get; set; }

        /// <summary>
        /// Gets or Sets Players
        /// </summary>
        [JsonProperty(PropertyName = "players")]
        public List<TeamPlayer> Players { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Unlike StoryResultOfGame, winner is written under the lower-case key "winner".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
