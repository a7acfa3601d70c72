using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResPrivateUserInfo
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResPrivateUserInfo {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResPrivateUserInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResPrivateUserInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResPrivateUserInfo" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResPrivateUserInfo(int Status = 200, int Code = 10000, string Message = null, PrivateUserInfo Data = null) {
            // A Status of -1 is replaced by 200, and other values are stored.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 is replaced by 10000, and other values are stored.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Message and Data are stored without checks, and null is allowed.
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
        public PrivateUserInfo Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. A null Data is written as "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
