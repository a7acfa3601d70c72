using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Reply envelope whose Data is a list of GameResult.
    /// </summary>
    [JsonObject]
    public class ResGameRewards
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGameRewards" /> class.
        /// Initializes a new instance of the <see cref="ResGameRewards" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResGameRewards() { }
        /// <summary>
        /// Parsing uses the parameterless constructor above, so defaults here don't apply to parsed
        /// replies. Missing "status" or "code" leaves 0.
        /// </summary>
        public ResGameRewards(int Status = 200, int Code = 10000, string Message = null, List<GameResult> Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 means "not provided": Status -1 gives 200. -1 can never be stored.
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
            
            // The caller's list itself is stored, so changes to that list show in this reply.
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
        public List<GameResult> Data { get; set; }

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
