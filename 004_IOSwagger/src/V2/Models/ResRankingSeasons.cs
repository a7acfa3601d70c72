/*
 * Wraps the season-list reply: status, code and message, with data as a JSON array bound to a list
 * of RankingV3DataSeasonInfo, one entry per array element. ToJson serializes it indented with ISO
 * dates.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Reply envelope for the list of ranking seasons.
    /// </summary>
    [JsonObject]
    public class ResRankingSeasons {
        
        [JsonConstructorAttribute]
        public ResRankingSeasons() {}
        /// <summary>
        /// With no arguments this gives 200, 10000 and a null message and list; an empty JSON array
        /// would instead read back as an empty list.
        /// </summary>
        public ResRankingSeasons(int Status = (int) 200, int Code = (int) 10000, string Message = null, List<RankingV3DataSeasonInfo> Data = null) {
            this.Status = Status;
            this.Code = Code;
            this.Message = Message;
            this.Data = Data;
        }
        
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "data")]
        public List<RankingV3DataSeasonInfo> Data { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
