using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// User
    /// </summary>
    [Serializable]
    [JsonObject]
    public class User {
        /// <summary>
        /// Used for deserialization; a missing "user_idx" leaves UserIdx null.
        /// </summary>
        [JsonConstructorAttribute]
        public User(){}
        /// <summary>
        /// UserIdx is a string, so an id is passed through unparsed and may be null.
        /// </summary>
        public User(
            string UserIdx = null
        )
        {
            this.UserIdx = UserIdx;
        }
        

        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public string UserIdx { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Writes a single-key object, with null written when UserIdx is unset.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
