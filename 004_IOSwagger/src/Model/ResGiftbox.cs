using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResGiftbox
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGiftbox {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGiftbox" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGiftbox() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGiftbox" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResGiftbox(int Status = 200, int Code = 10000, string Message = null, Gift Data = null) {
            // A Status of -1 is replaced by 200, and other values are kept.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 is replaced by 10000, and other values are kept.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Data is a single Gift, unlike ResGiftboxes, which carries a list. Both Message and
            // Data may be null.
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
        public Gift Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. A null Data is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
