using System;
using System.Collections.Generic;
using IO.Swagger.Client;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// StoryResultOfGame
    /// </summary>
    [Serializable]
    [JsonObject]
    public class StoryResultOfGame {
        /// <summary>
        /// Gets or Sets Winner
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum WinnerEnum
        {
            
            /// <summary>
            /// Enum U for value: U
            /// </summary>
            [EnumMember(Value = "U")]
            U = 0,
            
            /// <summary>
            /// Enum B for value: B
            /// </summary>
            [EnumMember(Value = "B")]
            B = 1
        }

        /// <summary>
        /// Deserialization goes through this constructor, so the required-field checks below do not
        /// run for JSON input; a missing winner stays null.
        /// </summary>
        [JsonConstructorAttribute]
        public StoryResultOfGame(){}
        /// <summary>
        /// Winner and Players are both required here. The first null one throws
        /// InvalidDataException and the object is never built.
        /// </summary>
        public StoryResultOfGame(
            WinnerEnum? Winner = null,
            List<TeamPlayer> Players = null
        )
        { 
            // to ensure "Winner" is required (not null)
            if (Winner == null)
            {
                // This check runs before Players is looked at, so with both null the error names
                // Winner.
                throw new System.IO.InvalidDataException("Winner is a required property for StoryResultOfGame and cannot be null");
            }
            else
            {
                this.Winner = Winner;
            }

            // to ensure "Players" is required (not null)
            if (Players == null)
            {
                throw new System.IO.InvalidDataException("Players is a required property for StoryResultOfGame and cannot be null");
            }
            else
            {
                // The list is kept by reference, not copied; an empty list passes the check.
                this.Players = Players;
            }
        }
        

        /// <summary>
        /// Gets or Sets Winner
        /// </summary>
        [JsonProperty]
        public WinnerEnum? Winner { get; set; }

        /// <summary>
        /// Gets or Sets Players
        /// </summary>
        [JsonProperty(PropertyName = "players")]
        public List<TeamPlayer> Players { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Winner has no explicit property name, so it is read and written under the key
            // "Winner", unlike the lower-case "players".
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
