using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// クリアエピソードリスト
    /// </summary>
    [JsonObject]
    public class ResClearEpisodeListV3
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResClearEpisodeListV3" /> class.
        /// Initializes a new instance of the <see cref="ResClearEpisodeListV3" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResClearEpisodeListV3() { }
        /// <summary>
        /// Newtonsoft fills this type through the parameterless constructor above, so a parsed
        /// reply with no "status" or "code" holds 0, not 200 or 10000. This constructor serves code
        /// that builds replies itself. Data carries a ClearEpisodeV3Data.
        /// </summary>
        public ResClearEpisodeListV3(int Status = 200, int Code = 10000, string Message = null, ClearEpisodeV3Data Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is read as "not provided": passing -1 stores 200. The value -1 itself can
                // never be held.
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
            
            // The reference is kept as given, and null stays null.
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
        public ClearEpisodeV3Data Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented output with Microsoft-style dates, /Date(ms)/. A null Data is written as
            // "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
