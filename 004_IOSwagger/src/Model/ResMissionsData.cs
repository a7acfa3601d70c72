using System;
using System.Collections.Generic;
using IO.Swagger.Client;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResMissionsData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResMissionsData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResMissionsData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResMissionsData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResMissionsData" /> class.
        /// </summary>
        /// <param name="Achievement">Achievement.</param>
        /// <param name="Status">Status.</param>
        public ResMissionsData(AchievementEnum? Achievement = null, List<Mission> Status = null) {
            // Achievement is nullable, and null means no category is set. Here Status is the list
            // of missions, not an HTTP-style status number.
            this.Achievement = Achievement;
            // The list is stored by reference and may be null.
            this.Status = Status;
        }


        /// <summary>
        /// Defines Achievement
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AchievementEnum
        {
            
            /// <summary>
            /// Enum Quest for "quest"
            /// </summary>
            [EnumMember(Value = "quest")]
            Quest,
            
            /// <summary>
            /// Enum Daily for "daily"
            /// </summary>
            [EnumMember(Value = "daily")]
            Daily,
            
            /// <summary>
            /// Enum Achievement for "achievement"
            /// </summary>
            [EnumMember(Value = "achievement")]
            Achievement,
            
            /// <summary>
            /// Enum Randombox for "randombox"
            /// </summary>
            [EnumMember(Value = "randombox")]
            Randombox        }
        /// <summary>
        /// Gets or Sets Achievement
        /// </summary>
        [JsonProperty]
        public AchievementEnum? Achievement { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public List<Mission> Status { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Achievement is written as its string value, such as
            // "daily", because of StringEnumConverter. It has no explicit property name, so its
            // JSON key follows the C# property name.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
