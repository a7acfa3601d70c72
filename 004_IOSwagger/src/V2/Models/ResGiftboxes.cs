using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope whose Data is a list of Gift.
    /// </summary>
    [JsonObject]
    public class ResGiftboxes
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGiftboxes" /> class.
        /// Initializes a new instance of the <see cref="ResGiftboxes" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResGiftboxes() { }
        /// <summary>
        /// The parameterless constructor above is the one Newtonsoft uses, so defaults here never
        /// reach parsed replies. Absent "status" or "code" leaves 0.
        /// </summary>
        public ResGiftboxes(int Status = 200, int Code = 10000, string Message = null, List<Gift> Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is read as "not provided": Status -1 becomes 200. -1 itself cannot be held.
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
            
            // Stored by reference. Later edits to the caller's list show here.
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
        public List<Gift> Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented output with /Date(ms)/ dates. A null list is written as null rather than
            // [].
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
