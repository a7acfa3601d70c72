using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRankingDataMine
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRankingDataMine {
        /// <summary>
        /// Deserialisation path: a missing "rank" leaves Rank at 0, not at the -1 default of the
        /// overload below.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRankingDataMine() {}
        /// <summary>
        /// Rank defaults to -1 here with no check, so -1 can stand for "not given" while 0 comes
        /// from an absent JSON field.
        /// </summary>
        public ResRankingDataMine(int Rank = -1, Rank Info = null) {
            this.Rank = Rank;
            this.Info = Info;
        }

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or Sets Info
        /// </summary>
        [JsonProperty(PropertyName = "info")]
        public Rank Info { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Info is written as null when unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
