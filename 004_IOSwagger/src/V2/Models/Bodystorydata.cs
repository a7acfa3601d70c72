using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Request for game result information with the type of story
    /// </summary>
    [JsonObject]
    public class Bodystorydata
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Bodystorydata() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodystorydata" /> class.
        /// Bodystorydata
        /// </summary>
        /// <param name="RoomId">방 ID.</param>
        /// <param name="GameResult">게임 결과.</param>
        public Bodystorydata(string RoomId = default(string), StoryResultOfGame GameResult = default(StoryResultOfGame))
        {
            
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            {
                // Null is rejected here, so an instance built through this constructor always
                // carries a room ID. Deserialization uses the parameterless constructor instead
                // and skips this check.
                throw new InvalidDataException("RoomId is a required property for Bodystorydata and cannot be null");
            }
            else
            {
                // An empty string is not null and is accepted as a room ID.
                this.RoomId = RoomId;
            }

            // to ensure "GameResult" is required (not null)
            if (GameResult == null)
            {
                // The game result is checked after the room ID. When both are null, the room ID
                // error is the one raised.
                throw new InvalidDataException("GameResult is a required property for Bodystorydata and cannot be null");
            }
            else
            {
                // The caller's object is stored by reference, so later changes to it show up in
                // this request.
                this.GameResult = GameResult;
            }
        }

        /// <summary>
        /// 방 ID
        /// </summary>
        /// <value>방 ID</value>
        [JsonProperty(PropertyName = "room_id")]
        public string RoomId { get; set; }

        /// <summary>
        /// 게임 결과
        /// </summary>
        /// <value>게임 결과</value>
        [JsonProperty(PropertyName = "game_result")]
        public StoryResultOfGame GameResult { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented, multi-line JSON. The ISO date setting only affects DateTime
            // values, and this object holds none directly.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
