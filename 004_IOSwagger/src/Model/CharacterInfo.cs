using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Character Info
    /// </summary>
    [Serializable]
    [JsonObject]
    public class CharacterInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public CharacterInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterInfo" /> class.
        /// Initializes a new instance of the <see cref="CharacterInfo" />class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Racecode">Racecode (default to &quot;BU&quot;).</param>
        /// <param name="Level">Level.</param>
        /// <param name="CharacterExp">CharacterExp.</param>
        /// <param name="EquipedCostume">EquipedCostume.</param>
        public CharacterInfo(int Id = -1, string Racecode = "BU", int Level = -1, int CharacterExp = -1, CostumeInfo EquipedCostume = null)
        {
            // No required checks here; Id, Level and CharacterExp default to -1 and are sent as -1
            // if omitted.
            this.Id = Id;
            // use default value if no "Racecode" provided
            if (Racecode == null)
            {
                // An explicit null is replaced by "BU" too, matching the default parameter value.
                this.Racecode = "BU";
            }
            else
            {
                // Any non-null text is kept, including an empty string.
                this.Racecode = Racecode;
            }
            this.Level = Level;
            this.CharacterExp = CharacterExp;
            // A null costume is allowed and serialises as equiped_costume: null.
            this.EquipedCostume = EquipedCostume;
        }

        
        /// <summary>
        /// Gets or Sets Racecode
        /// </summary>
        [JsonProperty(PropertyName = "racecode")]
        public string Racecode { get; set; }
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Level
        /// </summary>
        [JsonProperty(PropertyName = "level")]
        public int Level { get; set; }

        /// <summary>
        /// Gets or Sets CharacterExp
        /// </summary>
        [JsonProperty(PropertyName = "character_exp")]
        public int CharacterExp { get; set; }

        /// <summary>
        /// Gets or Sets EquipedCostume
        /// </summary>
        [JsonProperty(PropertyName = "equiped_costume")]
        public CostumeInfo EquipedCostume { get; set; }

        /// <summary>
        /// Keys follow the JsonProperty names; racecode appears in the output even if never set by
        /// the caller.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
