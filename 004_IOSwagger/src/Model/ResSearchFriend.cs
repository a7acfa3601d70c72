using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResSearchFriend
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResSearchFriend {
        /// <summary>
        /// Used by Json.NET; unlike the overload below it applies no defaults, so missing fields
        /// read as 0 or null.
        /// </summary>
        [JsonConstructorAttribute]
        public ResSearchFriend() {}
        /// <summary>
        /// Called with no arguments, this gives status 200 and code 10000; -1 in either is replaced
        /// by the same defaults.
        /// </summary>
        public ResSearchFriend(int Status = 200, int Code = 10000, string Message = null, ResSearchFriendData Data = null) {
            // -1 is read as "not supplied" and becomes 200.
            if (Status == -1)
            {
                this.Status = 200;
            } else {
                this.Status = Status;
            }
            // -1 is read as "not supplied" and becomes 10000.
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
        public ResSearchFriendData Data { get; set; }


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
