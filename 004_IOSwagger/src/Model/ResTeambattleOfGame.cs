using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResTeambattleOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResTeambattleOfGame {
        /// <summary>
        /// Json.NET entry point; missing status and code read as 0.
        /// </summary>
        [JsonConstructorAttribute]
        public ResTeambattleOfGame() {}
        /// <summary>
        /// Data has the same shape as in ResStoryOfGame, a list of TeambattlePlayerInfo.
        /// </summary>
        public ResTeambattleOfGame(int Status = 200, int Code = 10000, string Message = null, List<TeambattlePlayerInfo> Data = null) {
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
            // Message and the list reference are stored as given; either may be null.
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
        public List<TeambattlePlayerInfo> Data { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // A null Data serialises as "data": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
