using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResultRegistGuest
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResultRegistGuest {
        /// <summary>
        /// Used by Json.NET; Uuid stays null when "uuid" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResultRegistGuest() {}
        /// <summary>
        /// Uuid is stored as given; null is allowed.
        /// </summary>
        public ResultRegistGuest(string Uuid = null) {
            this.Uuid = Uuid;
        }

        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Writes "uuid": null when unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
