using System;
using System.IO;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Start and End are kept as strings, with no date parsing.
    /// </summary>
    [JsonObject]
    public class RankingV3DataSeasonInfo {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataSeasonInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public RankingV3DataSeasonInfo() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3DataSeasonInfo" /> class.
        /// </summary>
        /// <param name="SeasonIdx">SeasonIdx (required).</param>
        /// <param name="Start">Start (required).</param>
        /// <param name="End">End (required).</param>
        /// <param name="TotalPlayer">TotalPlayer (required).</param>
        public RankingV3DataSeasonInfo(int SeasonIdx = (int) -1, string Start = null, string End = null, int TotalPlayer = (int) -1) {
            // to ensure "SeasonIdx" is required (not null)
            if (SeasonIdx == -1) {
                // -1 is the "missing" marker, so a season index of -1 cannot be built here; 0 is
                // accepted.
                throw new InvalidDataException("SeasonIdx is a required property for RankingV3DataSeasonInfo and cannot be null");
            }
            else {
                this.SeasonIdx = SeasonIdx;
            }
            // to ensure "Start" is required (not null)
            if (Start == null) {
                // Only null is rejected; an empty Start passes.
                throw new InvalidDataException("Start is a required property for RankingV3DataSeasonInfo and cannot be null");
            }
            else {
                this.Start = Start;
            }
            // to ensure "End" is required (not null)
            if (End == null) {
                throw new InvalidDataException("End is a required property for RankingV3DataSeasonInfo and cannot be null");
            }
            else {
                this.End = End;
            }
            // to ensure "TotalPlayer" is required (not null)
            if (TotalPlayer == -1) {
                // TotalPlayer of 0 is accepted; only the -1 sentinel throws.
                throw new InvalidDataException("TotalPlayer is a required property for RankingV3DataSeasonInfo and cannot be null");
            }
            else {
                // The checks run in order, so the first missing field is the one named in the
                // exception.
                this.TotalPlayer = TotalPlayer;
            }
        }
        
        /// <summary>
        /// Gets or Sets SeasonIdx
        /// </summary>
        [JsonProperty(PropertyName = "season_idx")]
        public int SeasonIdx { get; set; }

        /// <summary>
        /// Gets or Sets Start
        /// </summary>
        [JsonProperty(PropertyName = "start")]
        public string Start { get; set; }

        /// <summary>
        /// Gets or Sets End
        /// </summary>
        [JsonProperty(PropertyName = "end")]
        public string End { get; set; }

        /// <summary>
        /// Gets or Sets TotalPlayer
        /// </summary>
        [JsonProperty(PropertyName = "total_player")]
        public int TotalPlayer { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The ISO setting does not format Start or End because they are strings.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
