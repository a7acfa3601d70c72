using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// GamePlayer
    /// </summary>
    [JsonObject]
    public class GamePlayer
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public GamePlayer() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GamePlayer" /> class.
        /// GamePlayer
        /// </summary>
        /// <param name="UserIdx">UserIdx.</param>
        public GamePlayer(int UserIdx = -1)
        {
            
            // UserIdx defaults to -1 when omitted and is not checked.
            this.UserIdx = UserIdx;

        }

        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON, holding a single user_idx field.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
