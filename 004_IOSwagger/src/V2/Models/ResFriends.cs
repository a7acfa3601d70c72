using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// フレンド関係の全リスト
    /// </summary>
    [JsonObject]
    public class ResFriends
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriends" /> class.
        /// Initializes a new instance of the <see cref="ResFriends" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResFriends() { }
        /// <summary>
        /// Newtonsoft fills this type through the parameterless constructor above, so a reply
        /// lacking "status" or "code" holds 0, not 200 or 10000. This constructor serves hand-built
        /// replies. Data carries a ResFriendsData.
        /// </summary>
        public ResFriends(int Status = 200, int Code = 10000, string Message = null, ResFriendsData Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 is taken as "not provided": Status -1 yields 200. No instance built here can
                // hold -1.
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
            
            // The reference is kept, not copied. Null stays null.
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
        public ResFriendsData Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Fresh settings each call, with dates as /Date(ms)/. Null Data is written out as
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
