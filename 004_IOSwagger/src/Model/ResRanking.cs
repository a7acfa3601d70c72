using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRanking
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRanking {
        /// <summary>
        /// Json.NET builds instances through this parameterless constructor, so deserialisation
        /// skips the -1 mapping and validation in the overload below; absent fields keep CLR
        /// defaults (0, null).
        /// </summary>
        [JsonConstructorAttribute]
        public ResRanking() {}
        /// <summary>
        /// Called with no arguments, this yields status 200 and code 10000; passing -1 for either
        /// also maps to those values.
        /// </summary>
        public ResRanking(int Status = 200, int Code = 10000, string Message = null, ResRankingData Data = null) {
            // -1 is treated as "not given" and replaced by 200, so a real status of -1 cannot be
            // stored through this constructor.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // Same rule for Code: -1 becomes 10000.
            if (Code == -1)
            {
                this.Code = 10000;
            } else {
                this.Code = Code;
            }
            // Message and Data are stored as given, null included.
            this.Message = Message;
            this.Data = Data;
        }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public ResRankingData Data { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Indented output with ISO dates; this class has no date fields, so the setting only
            // matters if one is added.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
