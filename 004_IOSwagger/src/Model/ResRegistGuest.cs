using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRegistGuest
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRegistGuest {
        /// <summary>
        /// Deserialisation bypasses the defaults below; missing status and code read as 0.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRegistGuest() {}
        /// <summary>
        /// Data is a ResultRegistNLogin, the same payload type ResRegistNLogin carries.
        /// </summary>
        public ResRegistGuest(int Status = 200, int Code = 10000, string Message = null, ResultRegistNLogin Data = null) {
            // -1 becomes 200, so a caller cannot store -1 as a status here.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 becomes 10000.
            if (Code == -1)
            {
                this.Code = 10000;
            } else {
                this.Code = Code;
            }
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
        public ResultRegistNLogin Data { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Indented JSON; Data is serialised in full, token included.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
