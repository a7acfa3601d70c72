using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResEvolveCostume
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResEvolveCostume {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResEvolveCostume" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResEvolveCostume() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEvolveCostume" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResEvolveCostume(int Status = 200, int Code = 10000, string Message = null, ResLevelUpCostumeData Data = null) {
            // The payload type is ResLevelUpCostumeData, the same one the level-up reply uses. A
            // Status of -1 falls back to 200, and other values are kept.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 falls back to 10000, and every other value is stored unchanged.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Message and Data may be null and are stored without any check.
            this.Code = Code;            this.Message = Message;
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
        public ResLevelUpCostumeData Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Null fields are written out, not omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
