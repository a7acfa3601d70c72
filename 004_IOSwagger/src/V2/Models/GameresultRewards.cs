using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// GameresultRewards
    /// </summary>
    [JsonObject]
    public class GameresultRewards
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public GameresultRewards() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameresultRewards" /> class.
        /// GameresultRewards
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Card">Card.</param>
        /// <param name="Rank">Rank.</param>
        /// <param name="Badge">Badge.</param>
        public GameresultRewards(string Type = default(string), string Card = default(string), int Rank = -1, int Badge = -1)
        {
            
            // All four fields are stored unchecked. The strings may be null, and Rank and Badge
            // default to -1.
            this.Type = Type;
            this.Card = Card;
            this.Rank = Rank;
            this.Badge = Badge;

        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Card
        /// </summary>
        [JsonProperty(PropertyName = "card")]
        public string Card { get; set; }

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or Sets Badge
        /// </summary>
        [JsonProperty(PropertyName = "badge")]
        public int Badge { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect because there are no
            // DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
