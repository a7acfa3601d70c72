using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope for a building update. The keys are "status", "code", "message" and "data",
    /// as named in the JsonProperty attributes, and Data carries a BuildingUpdateInfo.
    /// </summary>
    [JsonObject]
    public class ResBuildingUpdateInfo
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuildingUpdateInfo" /> class.
        /// Initializes a new instance of the <see cref="ResBuildingUpdateInfo" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResBuildingUpdateInfo() { }
        /// <summary>
        /// Newtonsoft builds this type through the parameterless constructor marked above, so these
        /// defaults apply only to hand-built replies. A parsed reply with no "status" or "code"
        /// keeps 0, not 200 or 10000.
        /// </summary>
        public ResBuildingUpdateInfo(int Status = 200, int Code = 10000, string Message = null, BuildingUpdateInfo Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 means "not provided", so -1 can never be stored: Status -1 gives 200.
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
        public BuildingUpdateInfo Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Each call builds fresh settings. DateTime values come out as /Date(ms)/, and a null
            // Data is written as "data": null rather than dropped.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
