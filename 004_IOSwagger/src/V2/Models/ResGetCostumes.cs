using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope whose Data is a list of CostumeInfo.
    /// </summary>
    [JsonObject]
    public class ResGetCostumes
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCostumes" /> class.
        /// Initializes a new instance of the <see cref="ResGetCostumes" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResGetCostumes() { }
        /// <summary>
        /// Newtonsoft uses the parameterless constructor above, so a parsed reply missing "status"
        /// or "code" keeps 0. These defaults serve direct calls only.
        /// </summary>
        public ResGetCostumes(int Status = 200, int Code = 10000, string Message = null, List<CostumeInfo> Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 stands for "not provided": Status -1 stores 200.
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
            
            // The list is shared with the caller, not copied.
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
        public List<CostumeInfo> Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Fresh settings per call, with dates as /Date(ms)/. A null list is written as "data":
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
