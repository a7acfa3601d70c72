using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResGiftboxes
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGiftboxes {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGiftboxes" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGiftboxes() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGiftboxes" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResGiftboxes(int Status = 200, int Code = 10000, string Message = null, List<Gift> Data = null) {
            // A Status of -1 falls back to 200, matching the omitted-argument default.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 falls back to 10000, matching the omitted-argument default.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Data is a list of Gift stored by reference. It may be null.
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
        public List<Gift> Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Data becomes an array, or null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
