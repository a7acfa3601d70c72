using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope whose Data is a single ProducedItem.
    /// </summary>
    [JsonObject]
    public class ResProducedItem
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResProducedItem" /> class.
        /// Initializes a new instance of the <see cref="ResProducedItem" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResProducedItem() { }
        /// <summary>
        /// The parameterless constructor above is the one Newtonsoft uses, so defaults here don't
        /// reach parsed replies. Missing "status" or "code" leaves 0.
        /// </summary>
        public ResProducedItem(int Status = 200, int Code = 10000, string Message = null, ProducedItem Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 stands for "not provided": Status -1 becomes 200. -1 cannot be kept.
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
        public ProducedItem Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON with /Date(ms)/ dates. A null Data is written as "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
