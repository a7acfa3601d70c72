using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Game result body. Nothing is validated: GameMode defaults to Story and Data may be null, in
    /// which case "data" is written as null.
    /// </summary>
    [JsonObject]
    public class Bodygameresult {

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodygameresult" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodygameresult() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodygameresult" /> class.
        /// </summary>
        public Bodygameresult(GameModeEnum GameMode=GameModeEnum.Story, List<GameResultData> Data=null) {
            this.GameMode = GameMode;
            this.Data = Data;
        }

        /// <summary>
        /// Gets or Sets GameMode
        /// </summary>
        [JsonProperty(PropertyName = "gameMode")]
        public GameModeEnum GameMode { get; set; }
        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public List<GameResultData> Data { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

        /// <summary>
        /// Gets or Sets GameMode
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum GameModeEnum {
            /// <summary>
            /// StringEnumConverter writes these by name, so renaming a member changes the JSON the
            /// server receives.
            /// </summary>
            [EnumMember(Value = "Story")]
            Story = 0,
            [EnumMember(Value = "Survival")]
            Survival = 1,
            [EnumMember(Value = "Teambattle")]
            Teambattle = 2,
        }

    }

}
