using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body which contains story game data
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodystorydata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodystorydata" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodystorydata()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodystorydata" /> class.
        /// Initializes a new instance of the <see cref="Bodystorydata" />class.
        /// </summary>
        /// <param name="RoomId">RoomId (required).</param>
        /// <param name="GameResult">GameResult (required).</param>
        public Bodystorydata(string RoomId = null, StoryResultOfGame GameResult = null)
        {
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            { 
                // Only null is rejected; an empty room id is accepted.
                throw new InvalidDataException("RoomId is a required property for Bodystorydata and cannot be null");
            }
            else
            {
                this.RoomId = RoomId;
            }
            // to ensure "GameResult" is required (not null)
            if (GameResult == null)
            { 
                // The nested result object is stored by reference, so later changes to it appear
                // in this body's JSON.
                throw new InvalidDataException("GameResult is a required property for Bodystorydata and cannot be null");
            }
            else
            {
                this.GameResult = GameResult;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets RoomId
        /// </summary>
        [JsonProperty(PropertyName = "room_id")]
        public string RoomId { get; set; }

        /// <summary>
        /// Gets or Sets GameResult
        /// </summary>
        [JsonProperty(PropertyName = "game_result")]
        public StoryResultOfGame GameResult { get; set; }

        /// <summary>
        /// Serialises the nested game_result object through its own JsonProperty names.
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
