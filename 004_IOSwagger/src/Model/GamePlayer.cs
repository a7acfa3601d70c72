using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Player entry with a string id and a list of character ints, both required.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class GamePlayer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GamePlayer" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public GamePlayer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GamePlayer" /> class.
        /// Initializes a new instance of the <see cref="GamePlayer" />class.
        /// </summary>
        /// <param name="Id">Id (required).</param>
        /// <param name="Characters">Characters (required).</param>
        public GamePlayer(string Id = null, List<int> Characters = null)
        {
            // to ensure "Id" is required (not null)
            if (Id == null)
            { 
                // Only null is rejected; an empty id passes.
                throw new InvalidDataException("Id is a required property for GamePlayer and cannot be null");
            }
            else
            {
                this.Id = Id;
            }
            // to ensure "Characters" is required (not null)
            if (Characters == null)
            { 
                // An empty list passes; only null is refused.
                throw new InvalidDataException("Characters is a required property for GamePlayer and cannot be null");
            }
            else
            {
                // The caller's list is stored by reference, so later edits to it change this
                // player.
                this.Characters = Characters;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Characters
        /// </summary>
        [JsonProperty(PropertyName = "characters")]
        public List<int> Characters { get; set; }

        /// <summary>
        /// Serialises the characters list as a JSON array of ints.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
