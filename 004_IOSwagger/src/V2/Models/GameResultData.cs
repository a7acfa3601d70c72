using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// GameResultData
    /// </summary>
    [JsonObject]
    public class GameResultData
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public GameResultData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameResultData" /> class.
        /// GameResultData
        /// </summary>
        /// <param name="UserIdx">UserIdx.</param>
        /// <param name="Rank">Rank.</param>
        /// <param name="Result">Result.</param>
        public GameResultData(int UserIdx = -1, int Rank = -1, ResultEnum Result = default(ResultEnum))
        {
            
            // UserIdx and Rank default to -1 when omitted and are stored unchecked.
            this.UserIdx = UserIdx;
            this.Rank = Rank;
            // The default for Result is None, the first enum member. With StringEnumConverter it
            // is written as the text "None", not as 0.
            this.Result = Result;

        }

        /// <summary>
        /// Gets or Sets Result
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ResultEnum
        {
            /// <summary>
            /// Enum None for "None"
            /// </summary>
            [EnumMember(Value = "None")]
            None,

            /// <summary>
            /// Enum Win for "Win"
            /// </summary>
            [EnumMember(Value = "Win")]
            Win,

            /// <summary>
            /// Enum Lose for "Lose"
            /// </summary>
            [EnumMember(Value = "Lose")]
            Lose,

            /// <summary>
            /// Enum Draw for "Draw"
            /// </summary>
            [EnumMember(Value = "Draw")]
            Draw,

            /// <summary>
            /// Enum Timeout for "Timeout"
            /// </summary>
            [EnumMember(Value = "Timeout")]
            Timeout
        }

        /// <summary>
        /// Gets or Sets Result
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public ResultEnum Result { get; set; }

        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }

        /// <summary>
        /// Gets or Sets Rank
        /// </summary>
        [JsonProperty(PropertyName = "rank")]
        public int Rank { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Because of the converter on ResultEnum, result is written as its name, for example
            // "Win", rather than as a number.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
