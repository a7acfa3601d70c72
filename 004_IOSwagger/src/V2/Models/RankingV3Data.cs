using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The key for SeasonInfo is camel-case "seasonInfo", unlike the snake-case keys used
    /// elsewhere; it has to match the server exactly.
    /// </summary>
    [JsonObject]
    public class RankingV3Data {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3Data" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public RankingV3Data() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingV3Data" /> class.
        /// </summary>
        /// <param name="Ranks">Ranks.</param>
        /// <param name="Mine">Mine.</param>
        /// <param name="SeasonInfo">SeasonInfo.</param>
        public RankingV3Data(List<RankingV3DataUser> Ranks = null, RankingV3DataMine Mine = null, RankingV3DataSeasonInfo SeasonInfo = null) {
            this.Ranks = Ranks;
            this.Mine = Mine;
            // All three members are optional here, even though their own types enforce required
            // fields when built in code.
            this.SeasonInfo = SeasonInfo;
        }
        
        /// <summary>
        /// Gets or Sets Ranks
        /// </summary>
        [JsonProperty(PropertyName = "ranks")]
        public List<RankingV3DataUser> Ranks { get; set; }

        /// <summary>
        /// Gets or Sets Mine
        /// </summary>
        [JsonProperty(PropertyName = "mine")]
        public RankingV3DataMine Mine { get; set; }

        /// <summary>
        /// Gets or Sets SeasonInfo
        /// </summary>
        [JsonProperty(PropertyName = "seasonInfo")]
        public RankingV3DataSeasonInfo SeasonInfo { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Nested Ranks, Mine and SeasonInfo are serialized recursively.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
