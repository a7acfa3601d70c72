using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResLevelUpCharacterData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResLevelUpCharacterData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResLevelUpCharacterData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResLevelUpCharacterData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResLevelUpCharacterData" /> class.
        /// </summary>
        /// <param name="Wallet">Wallet.</param>
        /// <param name="Character">Character.</param>
        public ResLevelUpCharacterData(Wallet Wallet = null, CharacterInfo Character = null) {
            // Wallet and Character are stored by reference, and each may be null. Readers must
            // check each one before use.
            this.Wallet = Wallet;
            this.Character = Character;
        }


        /// <summary>
        /// Gets or Sets Wallet
        /// </summary>
        [JsonProperty(PropertyName = "wallet")]
        public Wallet Wallet { get; set; }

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
            // Indented JSON with ISO dates. A null Wallet or Character is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
