using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope whose Data is a list of MissionReward.
    /// </summary>
    [JsonObject]
    public class ResMission
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResMission" /> class.
        /// Initializes a new instance of the <see cref="ResMission" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResMission() { }
        /// <summary>
        /// The parameterless constructor above is the one used when parsing, so defaults here never
        /// reach parsed replies. Missing "status" or "code" leaves 0.
        /// </summary>
        public ResMission(int Status = 200, int Code = 10000, string Message = null, List<MissionReward> Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 means "not provided": Status -1 gives 200. -1 itself can never be stored.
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
            
            // The caller's list is kept, not copied.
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
        public List<MissionReward> Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON with /Date(ms)/ dates. A null list is written as "data": null, not [].
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
