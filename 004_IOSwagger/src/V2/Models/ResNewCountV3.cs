using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// new PV/ new Subを取得 v3
    /// </summary>
    [JsonObject]
    public class ResNewCountV3
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResNewCountV3" /> class.
        /// Initializes a new instance of the <see cref="ResNewCountV3" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResNewCountV3() { }
        /// <summary>
        /// Newtonsoft uses the parameterless constructor above, so a parsed reply missing "status"
        /// or "code" keeps 0 rather than 200 or 10000. This constructor serves hand-built replies.
        /// Data carries a NewCountV3Data.
        /// </summary>
        public ResNewCountV3(int Status = 200, int Code = 10000, string Message = null, NewCountV3Data Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is taken as "not provided": Status -1 stores 200. -1 can never be held.
                this.Status = 200;
            }
            else
            {
                this.Status = Status;
            }
            
            // use default value if no "Code" provided
            if (Code == -1)
            {
                this.Code = 10000;
            }
            else
            {
                this.Code = Code;
            }
            
            this.Message = Message;
            
            // Stored by reference, not copied.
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
        public NewCountV3Data Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented output with /Date(ms)/ dates. A null Data is written as "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
