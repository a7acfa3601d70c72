using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResAccount
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResAccount
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccount" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResAccount() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAccount" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">code for client-side error.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResAccount(int Status = 200, int Code = 10000, string Message = null, ResAccountData Data = null)
        {
            // use default value if no "Status" provided
            if (Status == -1)
            {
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
            // Data is typed as ResAccountData, so token and account_idx deserialise into fields
            // instead of a generic object.
            this.Data = Data;
        }
        
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty]
        public int Status { get; set; }

        /// <summary>
        /// code for client-side error
        /// </summary>
        /// <value>code for client-side error</value>
        [JsonProperty]
        public int Code { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [JsonProperty]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty]
        public ResAccountData Data { get; set; }

        /// <summary>
        /// JsonProperty has no names here, so keys are Status, Code, Message and Data in Pascal
        /// case.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
