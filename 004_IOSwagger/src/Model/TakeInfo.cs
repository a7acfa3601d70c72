using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// TakeInfo
    /// </summary>
    [Serializable]
    [JsonObject]
    public class TakeInfo {
        /// <summary>
        /// Used when reading JSON; absent keys leave Value at 0 and the objects null.
        /// </summary>
        [JsonConstructorAttribute]
        public TakeInfo(){}
        /// <summary>
        /// Nothing is validated, so Costume and Character may both be null or both be set; reading
        /// Type decides which one to use.
        /// </summary>
        public TakeInfo(
            string Type = null,
            int Value = -1,
            CostumeInfo Costume = null,
            CharacterInfo Character = null
        )
        {
            this.Type = Type;
            // Value defaults to -1 here but to 0 after JSON input, so callers cannot use either as
            // a reliable "absent" test across both paths.
            this.Value = Value;
            this.Costume = Costume;
            this.Character = Character;
        }
        

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; }

        /// <summary>
        /// Gets or Sets Costume
        /// </summary>
        [JsonProperty(PropertyName = "costume")]
        public CostumeInfo Costume { get; set; }

        /// <summary>
        /// Gets or Sets Character
        /// </summary>
        [JsonProperty(PropertyName = "character")]
        public CharacterInfo Character { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Null Costume or Character is still written as an explicit JSON null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
