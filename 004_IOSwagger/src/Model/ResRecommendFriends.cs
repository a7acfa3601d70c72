using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResRecommendFriends
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResRecommendFriends {
        /// <summary>
        /// Deserialisation runs through this constructor, so status and code stay 0 when the
        /// response omits them.
        /// </summary>
        [JsonConstructorAttribute]
        public ResRecommendFriends() {}
        /// <summary>
        /// Omitted arguments give status 200 and code 10000; -1 for either is replaced by the same
        /// defaults.
        /// </summary>
        public ResRecommendFriends(int Status = 200, int Code = 10000, string Message = null, ResRecommendFriendsData Data = null) {
            // -1 means "not supplied" and becomes 200.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 means "not supplied" and becomes 10000.
            if (Code == -1)
            {
                this.Code = 10000;
            } else {
                this.Code = Code;
            }
            // No check on Message or Data; null passes through.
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
        public ResRecommendFriendsData Data { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Output is indented; the ISO date setting has no effect on the current fields.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
