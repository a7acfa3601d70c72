using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResFriends
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResFriends {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriends" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResFriends() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriends" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResFriends(int Status = 200, int Code = 10000, string Message = null, ResFriendsData Data = null) {
            // A Status of -1 means "use the default" and becomes 200. All other values, including
            // 0, are stored as given.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 becomes 10000, the same as the default argument.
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
        public ResFriendsData Data { get; set; }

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
