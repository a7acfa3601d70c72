using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResEquipCostume
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResEquipCostume {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResEquipCostume" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResEquipCostume() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEquipCostume" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResEquipCostume(int Status = 200, int Code = 10000, string Message = null, ResEquipCostumeData Data = null) {
            // A Status of -1 is replaced by 200, the same value used when the argument is omitted,
            // so callers can pass -1 to mean "use the default". Any other value, including 0 or
            // negative numbers, is kept unchanged.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 is replaced by 10000, mirroring the Status rule. Other values are
            // stored as given.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Message and Data are stored as passed. Null is allowed for both, so readers must
            // check Data before using it.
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
        public ResEquipCostumeData Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Serializes with indentation and ISO dates. Null members are still written, as
            // "data": null for example, because no NullValueHandling is set.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
