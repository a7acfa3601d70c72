using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body which contains team battle game data
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodyteambattledata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyteambattledata" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodyteambattledata()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyteambattledata" /> class.
        /// Initializes a new instance of the <see cref="Bodyteambattledata" />class.
        /// </summary>
        /// <param name="RoomId">RoomId (required).</param>
        /// <param name="GameResult">GameResult (required).</param>
        public Bodyteambattledata(string RoomId = null, TeambattleResultOfGame GameResult = null)
        {
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            { 
                // Null room id is refused; an empty string passes.
                throw new InvalidDataException("RoomId is a required property for Bodyteambattledata and cannot be null");
            }
            else
            {
                this.RoomId = RoomId;
            }
            // to ensure "GameResult" is required (not null)
            if (GameResult == null)
            { 
                // The TeambattleResultOfGame instance is held by reference and serialised as
                // given.
                throw new InvalidDataException("GameResult is a required property for Bodyteambattledata and cannot be null");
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
        public TeambattleResultOfGame GameResult { get; set; }

        /// <summary>
        /// Output keys are room_id and game_result.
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
