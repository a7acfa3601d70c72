using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRankingData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRankingData {
        /// <summary>
        /// Used by Json.NET; leaves Ranks and Mine null when the response omits them.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRankingData() {}
        /// <summary>
        /// Both arguments are stored as given; a null Ranks is kept, not replaced with an empty
        /// list.
        /// </summary>
        public ResRankingData(List<Rank> Ranks = null, ResRankingDataMine Mine = null) {
            this.Ranks = Ranks;
            this.Mine = Mine;
        }

        /// <summary>
        /// Gets or Sets Ranks
        /// </summary>
        [JsonProperty(PropertyName = "ranks")]
        public List<Rank> Ranks { get; set; }

        /// <summary>
        /// Gets or Sets Mine
        /// </summary>
        [JsonProperty(PropertyName = "mine")]
        public ResRankingDataMine Mine { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Null Ranks or Mine serialise as JSON null, not as an omitted property.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
