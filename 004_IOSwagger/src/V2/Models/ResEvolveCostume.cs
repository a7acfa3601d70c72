using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope for evolving a costume. Data carries a ResEvolveCostumeData, which holds one
    /// CostumeInfo.
    /// </summary>
    [JsonObject]
    public class ResEvolveCostume
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEvolveCostume" /> class.
        /// Initializes a new instance of the <see cref="ResEvolveCostume" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResEvolveCostume() { }
        /// <summary>
        /// Parsing goes through the parameterless constructor above, so these defaults apply only
        /// when called directly. A parsed reply missing "status" or "code" holds 0.
        /// </summary>
        public ResEvolveCostume(int Status = 200, int Code = 10000, string Message = null, ResEvolveCostumeData Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 stands for "not provided": Status -1 stores 200. -1 itself can never be kept.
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
        public ResEvolveCostumeData Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON with /Date(ms)/ dates. A null Data appears as "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
