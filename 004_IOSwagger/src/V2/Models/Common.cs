using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Common
    /// </summary>
    [JsonObject]
    public class Common
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Common() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Common" /> class.
        /// Common
        /// </summary>
        /// <param name="Status">(0: 실패, 1: 성공).</param>
        /// <param name="Code">에러 메세지 코드.</param>
        /// <param name="Message">실패 메세지.</param>
        public Common(int Status = 200, int Code = 10000, string Message = default(string))
        {
            
            // -1 is treated as "not given" and mapped to 200, the same value as the default, so
            // omitting Status and passing -1 give the same result.
            if (Status == -1) {
                this.Status = 200;
            } else {
                // Any other value, including 0, is stored unchanged.
                this.Status = Status;
            }
            // As with Status, -1 becomes the default code 10000.
            if (Code == -1)
            {
                this.Code = 10000;
            } else
            {
                this.Code = Code;
            }
            // Message may be null. It is then serialized as null.
            this.Message = Message;

        }

        /// <summary>
        /// (0: 실패, 1: 성공)
        /// </summary>
        /// <value>(0: 실패, 1: 성공)</value>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// 에러 메세지 코드
        /// </summary>
        /// <value>에러 메세지 코드</value>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        /// 실패 메세지
        /// </summary>
        /// <value>실패 메세지</value>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect because there are no
            // DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
