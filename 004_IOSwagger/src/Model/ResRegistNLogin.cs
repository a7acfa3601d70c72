using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRegistNLogin
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRegistNLogin {
        /// <summary>
        /// Json.NET entry point; status and code stay 0 if the response omits them.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRegistNLogin() {}
        /// <summary>
        /// Defaults give status 200 and code 10000; Data may be null.
        /// </summary>
        public ResRegistNLogin(int Status = 200, int Code = 10000, string Message = null, ResultRegistNLogin Data = null) {
            // -1 is mapped to 200 rather than stored.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 is mapped to 10000 rather than stored.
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
            // Indented JSON of the whole response, Data included.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
