using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope for missions. Data carries a ResMissionsData, whose "status" key holds a
    /// mission list.
    /// </summary>
    [JsonObject]
    public class ResMissions
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResMissions" /> class.
        /// Initializes a new instance of the <see cref="ResMissions" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResMissions() { }
        /// <summary>
        /// Parsing goes through the parameterless constructor above, so a reply without "status" or
        /// "code" holds 0, not 200 or 10000. These defaults serve direct calls only.
        /// </summary>
        public ResMissions(int Status = 200, int Code = 10000, string Message = null, ResMissionsData Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 maps to the default: Status -1 becomes 200.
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
        public ResMissionsData Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Fresh settings per call, with dates as /Date(ms)/. A null Data is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
