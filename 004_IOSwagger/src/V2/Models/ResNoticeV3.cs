using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// お知らせ情報を取得
    /// </summary>
    [JsonObject]
    public class ResNoticeV3
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResNoticeV3" /> class.
        /// Initializes a new instance of the <see cref="ResNoticeV3" />class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        [JsonConstructorAttribute]
        public ResNoticeV3() { }
        /// <summary>
        /// Parsing goes through the parameterless constructor above, so a reply without "status" or
        /// "code" holds 0, not 200 or 10000. This constructor serves direct calls. Data carries a
        /// NoticeV3Data.
        /// </summary>
        public ResNoticeV3(int Status = 200, int Code = 10000, string Message = null, NoticeV3Data Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
                // -1 means "not provided": Status -1 yields 200. -1 itself is never stored.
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
        public NoticeV3Data Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Fresh settings each call, with dates as /Date(ms)/. Null Data is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
