using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The reply to the character list request, with the same status, code, message and data shape
    /// as the other replies.
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGetCharacters {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCharacters" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGetCharacters() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCharacters" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResGetCharacters(int Status = 200, int Code = 10000, string Message = null, ResGetCharactersData Data = null) {
            // A Status of -1 means "use the default" and becomes 200.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 means "use the default" and becomes 10000.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Message and Data are stored unchanged, and either may be null.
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
        public ResGetCharactersData Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Null fields are written out.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
