using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// GameResult
    /// </summary>
    [JsonObject]
    public class GameResult
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public GameResult() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameResult" /> class.
        /// GameResult
        /// </summary>
        /// <param name="UserIdx">UserIdx.</param>
        /// <param name="Rewards">Rewards.</param>
        public GameResult(int UserIdx = -1, List<GameresultRewards> Rewards = default(List<GameresultRewards>))
        {
            
            // UserIdx defaults to -1 when omitted and is not checked.
            this.UserIdx = UserIdx;
            // A null rewards list is allowed and is serialized as null.
            this.Rewards = Rewards;

        }

        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }

        /// <summary>
        /// Gets or Sets Rewards
        /// </summary>
        [JsonProperty(PropertyName = "rewards")]
        public List<GameresultRewards> Rewards { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The rewards are written as an array of nested objects.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
