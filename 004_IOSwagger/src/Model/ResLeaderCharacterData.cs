using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResLeaderCharacterData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResLeaderCharacterData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResLeaderCharacterData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResLeaderCharacterData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResLeaderCharacterData" /> class.
        /// </summary>
        /// <param name="LeaderCharacterId">LeaderCharacterId (default to -1).</param>
        public ResLeaderCharacterData(int LeaderCharacterId = -1) {
            // Defaults to -1 when omitted. Unlike the reply classes, -1 is kept as is here, not
            // replaced. The parameterless constructor leaves the id at 0 instead.
            this.LeaderCharacterId = LeaderCharacterId;
        }


        /// <summary>
        /// Gets or Sets LeaderCharacterId
        /// </summary>
        [JsonProperty(PropertyName = "leader_character_id")]
        public int LeaderCharacterId { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. The id is always written, since an int cannot be null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
