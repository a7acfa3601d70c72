using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// DefaultResponse
    /// </summary>
    [JsonObject]
    public class DefaultResponse
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public DefaultResponse() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultResponse" /> class.
        /// DefaultResponse
        /// </summary>
        /// <param name="Status">(0: 실패, 1: 성공).</param>
        /// <param name="Code">에러 메세지 코드.</param>
        /// <param name="Message">실패 메세지.</param>
        /// <param name="Data">Data.</param>
        public DefaultResponse(int Status = 200, int Code = 10000, string Message = default(string), System.Object Data = default(System.Object))
        {
            
            // -1 maps to 200, which matches the default, so -1 and an omitted Status behave the
            // same.
            if (Status == -1) {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 maps to the default code 10000. All other values, including 0, are kept.
            if (Code == -1)
            {
                this.Code = 10000;
            } else
            {
                this.Code = Code;
            }
            this.Message = Message;
            // Data is an untyped object serialized with its runtime type. A DateTime anywhere
            // inside it is written in ISO format because of the ToJson settings.
            this.Data = Data;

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
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public System.Object Data { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting only affects DateTime values found
            // inside Data.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
