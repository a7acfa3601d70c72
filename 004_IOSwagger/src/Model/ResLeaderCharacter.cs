using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResLeaderCharacter
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResLeaderCharacter {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResLeaderCharacter" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResLeaderCharacter() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResLeaderCharacter" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResLeaderCharacter(int Status = 200, int Code = 10000, string Message = null, ResLeaderCharacterData Data = null) {
            // A Status of -1 is turned into 200, and every other value is stored.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 is turned into 10000, and every other value is stored.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Message and Data are stored as given, and null is allowed.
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
        public ResLeaderCharacterData Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Null members appear in the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
