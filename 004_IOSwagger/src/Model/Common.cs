using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Status and code envelope without a data payload; the same defaults as DefaultResponse.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Common
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Common" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Common()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Common" /> class.
        /// Initializes a new instance of the <see cref="Common" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">code for client-side error (default to 10000).</param>
        /// <param name="Message">Message.</param>
        public Common(int Status = 200, int Code = 10000, string Message = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is mapped to 200, so both an omitted and a -1 Status end up as 200.
                this.Status = 200;
            }
            else
            {
                this.Status = Status;
            }
            // use default value if no "Code" provided
            if (Code == -1)
            {
                // -1 is mapped to 10000, e.g. Common(-1, -1) gives Status 200 and Code 10000.
                this.Code = 10000;
            }
            else
            {
                this.Code = Code;
            }
            // Message may stay null.
            this.Message = Message;
        }

        
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// code for client-side error
        /// </summary>
        /// <value>code for client-side error</value>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Serialises status, code and message with indentation.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
