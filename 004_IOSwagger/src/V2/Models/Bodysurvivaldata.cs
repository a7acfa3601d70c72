using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Request for game result information with the type of survival
    /// </summary>
    [JsonObject]
    public class Bodysurvivaldata
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Bodysurvivaldata() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodysurvivaldata" /> class.
        /// Bodysurvivaldata
        /// </summary>
        /// <param name="RoomId">방 ID.</param>
        /// <param name="GameResult">게임 결과.</param>
        public Bodysurvivaldata(string RoomId = default(string), SurvivalResultOfGame GameResult = default(SurvivalResultOfGame))
        {
            
            // to ensure "RoomId" is required (not null)
            if (RoomId == null)
            {
                // Null is rejected here, so an instance built through this constructor always
                // carries a room ID. The parameterless constructor used by deserialization skips
                // this check.
                throw new InvalidDataException("RoomId is a required property for Bodysurvivaldata and cannot be null");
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
                // error is raised first.
                throw new InvalidDataException("GameResult is a required property for Bodysurvivaldata and cannot be null");
            }
            else
            {
                // The survival result is stored by reference, not copied, so later changes to it
                // show up here.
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
        public SurvivalResultOfGame GameResult { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting only matters for DateTime values,
            // and the fields here are a string and a nested object.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
