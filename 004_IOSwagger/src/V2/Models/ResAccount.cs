using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The parameter defaults are 200 and 10000, but -1 is also mapped to them, so a -1 that is
    /// passed in explicitly becomes the default too.
    /// </summary>
    [JsonObject]
    public class ResAccount {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccount" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResAccount() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccount" /> class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResAccount(int Status = (int) 200, int Code = (int) 10000, string Message = null, ResAccountData Data = null) {
            // use default value if no "Status" provided
            if (Status == -1) {
                // Replaces -1 with 200; any other value, including 0, is kept.
                this.Status = (int) 200;
            }
            else {
                this.Status = Status;
            }
            // use default value if no "Code" provided
            if (Code == -1) {
                // Replaces -1 with 10000.
                this.Code = (int) 10000;
            }
            else {
                this.Code = Code;
            }
            this.Message = Message;
            // Data may be null, for example on error responses, and callers check it.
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
        public ResAccountData Data { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Through deserialization, missing status and code become 0, not 200 or 10000.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
