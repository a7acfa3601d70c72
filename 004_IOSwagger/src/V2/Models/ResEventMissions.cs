using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope for event missions. Data carries a ResEventMissionsData, which holds three
    /// mission lists.
    /// </summary>
    [JsonObject]
    public class ResEventMissions
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEventMissions" /> class.
        /// Initializes a new instance of the <see cref="ResEventMissions" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResEventMissions() { }
        /// <summary>
        /// Newtonsoft uses the parameterless constructor above, so defaults here never reach parsed
        /// replies. A reply missing "status" or "code" keeps 0.
        /// </summary>
        public ResEventMissions(int Status = 200, int Code = 10000, string Message = null, ResEventMissionsData Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 maps to the default. Status -1 becomes 200, and Code -1 becomes 10000 below.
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
        public ResEventMissionsData Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Fresh settings per call, with dates as /Date(ms)/. Null members, such as a null
            // Data, are written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
