using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Response envelope whose Data is an untyped object, serialised with whatever shape it holds
    /// at runtime.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class DefaultResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultResponse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public DefaultResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultResponse" /> class.
        /// Initializes a new instance of the <see cref="DefaultResponse" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">code for client-side error (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public DefaultResponse(int Status = 200, int Code = 10000, string Message = null, Object Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is treated as omitted and replaced with 200.
                this.Status = 200;
            }
            else
            {
                this.Status = Status;
            }
            // use default value if no "Code" provided
            if (Code == -1)
            {
                // -1 is treated as omitted and replaced with 10000.
                this.Code = 10000;
            }
            else
            {
                this.Code = Code;
            }
            this.Message = Message;
            // Data is stored by reference and may be null.
            this.Data = Data;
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
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public Object Data { get; set; }

        /// <summary>
        /// Data is serialised by its runtime type, so its JSON layout depends on what was assigned.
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
