using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// Savelog
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Savelog {
        /// <summary>
        /// Deserialisation path; absent fields stay null.
        /// </summary>
        [JsonConstructorAttribute]
        public Savelog() {}
        /// <summary>
        /// All three strings are stored unchecked; Logs is a single string, not a list.
        /// </summary>
        public Savelog(string Uuid = null, string Nickname = null, string Logs = null) {
            this.Uuid = Uuid;
            this.Nickname = Nickname;
            this.Logs = Logs;
        }

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Gets or Sets Nickname
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// Gets or Sets Logs
        /// </summary>
        [JsonProperty(PropertyName = "logs")]
        public string Logs { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Logs is written as one JSON string, with embedded quotes and newlines escaped.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
