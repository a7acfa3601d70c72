using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResStoryOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResStoryOfGame {
        /// <summary>
        /// Deserialisation path; Data stays null when "data" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResStoryOfGame() {}
        /// <summary>
        /// Data is a list of TeambattlePlayerInfo, the same element type ResTeambattleOfGame uses.
        /// </summary>
        public ResStoryOfGame(int Status = 200, int Code = 10000, string Message = null, List<TeambattlePlayerInfo> Data = null) {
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
            // The list reference is stored as given, not copied; null is allowed.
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
            // An empty list serialises as [], a null one as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
