using System;
using System.Collections.Generic;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// SurvivalResultOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class SurvivalResultOfGame {

        /// <summary>
        /// JSON input comes through here, bypassing the -1 checks; missing ints become 0 and a
        /// missing "characters" key stays null.
        /// </summary>
        [JsonConstructorAttribute]
        public SurvivalResultOfGame(){}
        /// <summary>
        /// -1 is the "not given" marker for every int. Each one is checked in order and the first
        /// -1 throws, so a real value of -1 can never be passed in.
        /// </summary>
        public SurvivalResultOfGame(
            int Rank = -1,
            int AverageRate = -1,
            int PlayersCount = -1,
            int KillCount = -1,
            List<int> Characters = null
        )
        { 
            // to ensure "Rank" is required (not null)
            if (Rank == -1)
            {
                // This message says "cannot be null" though the test is for -1, since an int
                // cannot be null.
                throw new System.IO.InvalidDataException("Rank is a required property for SurvivalResultOfGame and cannot be null");
            }
            else
            {
                // Any value other than -1 is accepted, including 0 and other negatives; for
                // example Rank 0 and KillCount -2 both pass.
                this.Rank = Rank;
            }

            // to ensure "AverageRate" is required (not null)
            if (AverageRate == -1)
            {
                throw new System.IO.InvalidDataException("AverageRate is a required property for SurvivalResultOfGame and cannot be null");
            }
            else
            {
                this.AverageRate = AverageRate;
            }

            // to ensure "PlayersCount" is required (not null)
            if (PlayersCount == -1)
            {
                throw new System.IO.InvalidDataException("PlayersCount is a required property for SurvivalResultOfGame and cannot be null");
            }
            else
            {
                this.PlayersCount = PlayersCount;
            }

            // to ensure "KillCount" is required (not null)
            if (KillCount == -1)
            {
                throw new System.IO.InvalidDataException("KillCount is a required property for SurvivalResultOfGame and cannot be null");
            }
            else
            {
                this.KillCount = KillCount;
            }

            // to ensure "Characters" is required (not null)
            if (Characters == null)
            {
                // Checked last; an empty list is accepted, only null is rejected.
                throw new System.IO.InvalidDataException("Characters is a required property for SurvivalResultOfGame and cannot be null");
            }
            else
            {
                // The list is kept by reference, so a caller changing it afterwards changes this
                // result.
                this.Characters = Characters;
            }
        }
        

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or Sets AverageRate
        /// </summary>
        [JsonProperty(PropertyName = "average_rate")]
        public int AverageRate { get; set; }

        /// <summary>
        /// Gets or Sets PlayersCount
        /// </summary>
        [JsonProperty(PropertyName = "players_count")]
        public int PlayersCount { get; set; }

        /// <summary>
        /// Gets or Sets KillCount
        /// </summary>
        [JsonProperty(PropertyName = "kill_count")]
        public int KillCount { get; set; }

        /// <summary>
        /// Gets or Sets Characters
        /// </summary>
        [JsonProperty(PropertyName = "characters")]
        public List<int> Characters { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // All four ints are always written, so a deserialized object missing them shows 0s
            // here.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
