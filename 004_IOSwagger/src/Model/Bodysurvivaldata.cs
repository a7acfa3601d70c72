using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body which contains survival game data
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodysurvivaldata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodysurvivaldata" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodysurvivaldata()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodysurvivaldata" /> class.
        /// Initializes a new instance of the <see cref="Bodysurvivaldata" />class.
        /// </summary>
        /// <param name="RoomId">RoomId (required).</param>
        /// <param name="GameResult">GameResult (required).</param>
        public Bodysurvivaldata(string RoomId = null, SurvivalResultOfGame GameResult = null)
        {
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            { 
                // Same checks as the story body but for SurvivalResultOfGame; the room id is
                // checked first.
                throw new InvalidDataException("RoomId is a required property for Bodysurvivaldata and cannot be null");
            }
            else
            {
                this.RoomId = RoomId;
            }
            // to ensure "GameResult" is required (not null)
            if (GameResult == null)
            { 
                // The result is kept by reference, not copied.
                throw new InvalidDataException("GameResult is a required property for Bodysurvivaldata and cannot be null");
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
        public SurvivalResultOfGame GameResult { get; set; }

        /// <summary>
        /// Objects built by deserialisation skip the constructor checks, so room_id or game_result
        /// may be null here.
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
