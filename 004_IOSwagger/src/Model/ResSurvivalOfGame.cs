using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResSurvivalOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResSurvivalOfGame {
        /// <summary>
        /// Json.NET uses this constructor; status and code read as 0 when absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResSurvivalOfGame() {}
        /// <summary>
        /// Omitted or -1 Status and Code become 200 and 10000.
        /// </summary>
        public ResSurvivalOfGame(int Status = 200, int Code = 10000, string Message = null, ResSurvivalOfGameData Data = null) {
            // -1 is replaced by 200.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 is replaced by 10000.
            if (Code == -1)
            {
                this.Code = 10000;
            } else {
                this.Code = Code;
            }
            // Data may be null.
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
        public ResSurvivalOfGameData Data { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Indented JSON, including nested rewards and wallet.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
