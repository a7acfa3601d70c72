using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResEquipCostumeData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResEquipCostumeData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResEquipCostumeData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResEquipCostumeData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEquipCostumeData" /> class.
        /// </summary>
        /// <param name="Character">Character.</param>
        public ResEquipCostumeData(CharacterInfo Character = null) {
            // The reference is stored as passed, so null is accepted and later changes to the
            // passed object show through here.
            this.Character = Character;
        }


        /// <summary>
        /// Gets or Sets Character
        /// </summary>
        [JsonProperty(PropertyName = "character")]
        public CharacterInfo Character { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented output with ISO dates. A null Character is written as "character": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
