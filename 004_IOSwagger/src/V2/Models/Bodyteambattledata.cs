using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Request for game result information with the type of teambattle
    /// </summary>
    [JsonObject]
    public class Bodyteambattledata
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Bodyteambattledata() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyteambattledata" /> class.
        /// Bodyteambattledata
        /// </summary>
        /// <param name="RoomId">방 ID.</param>
        /// <param name="GameResult">게임 결과.</param>
        public Bodyteambattledata(string RoomId = default(string), TeambattleResultOfGame GameResult = default(TeambattleResultOfGame))
        {
            
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            {
                // Null is rejected here, so an instance built through this constructor always
                // carries a room ID. The parameterless constructor used by deserialization does no
                // check.
                throw new InvalidDataException("RoomId is a required property for Bodyteambattledata and cannot be null");
            }
            else
            {
                // An empty string passes this check because only null is tested.
                this.RoomId = RoomId;
            }

            // to ensure "GameResult" is required (not null)
            if (GameResult == null)
            {
                // The game result is checked after the room ID. When both are null, the room ID
                // error is the one raised.
                throw new InvalidDataException("GameResult is a required property for Bodyteambattledata and cannot be null");
            }
            else
            {
                // The team battle result is stored by reference, so later changes to it show up in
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
        public TeambattleResultOfGame GameResult { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting only applies to DateTime values,
            // and none are held directly here.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
