using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResGetCharactersData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGetCharactersData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCharactersData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGetCharactersData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCharactersData" /> class.
        /// </summary>
        /// <param name="Uuid">Uuid.</param>
        /// <param name="Characters">Characters.</param>
        public ResGetCharactersData(string Uuid = null, List<CharacterInfo> Characters = null) {
            // Uuid and the list are stored as given. Both may be null, and the list is shared with
            // the caller.
            this.Uuid = Uuid;
            this.Characters = Characters;
        }


        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Gets or Sets Characters
        /// </summary>
        [JsonProperty(PropertyName = "characters")]
        public List<CharacterInfo> Characters { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. A null Uuid or list is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
