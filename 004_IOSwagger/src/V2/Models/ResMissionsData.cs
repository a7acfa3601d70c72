using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Client;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Unlike the envelope types, the "status" key here holds a list of Mission, not an int. It
    /// sits beside an "achievement" category.
    /// </summary>
    [JsonObject]
    public class ResMissionsData
    {
        /// <summary>
        /// Gets or Sets Achievement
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
        /// Gets or sets Achievement
        /// </summary>
        [JsonProperty(PropertyName = "achievement")]
        public AchievementEnum Achievement { get; set; }



        /// <summary>
        /// Initializes a new instance of the <see cref="ResMissionsData" /> class.
        /// Initializes a new instance of the <see cref="ResMissionsData" />class.
        /// </summary>
        /// <param name="Achievement">Achievement (default to AchievementEnum.Quest).</param>
        /// <param name="Status">Status.</param>
        [JsonConstructorAttribute]
        public ResMissionsData() { }
        /// <summary>
        /// Parsing uses the parameterless constructor above. A reply with no "achievement"
        /// therefore leaves the enum's zero value, Quest, which matches this default.
        /// </summary>
        public ResMissionsData(AchievementEnum Achievement = AchievementEnum.Quest, List<Mission> Status = null)
        {
            // Achievement is written and read as its lowercase EnumMember text, for example
            // Randombox as "randombox". A string outside the four values makes deserialization
            // throw.
            this.Achievement = Achievement;
            
            // The list is stored by reference, and null stays null.
            this.Status = Status;
            
        }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public List<Mission> Status { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The enum is written as text through StringEnumConverter, not as a number. A null
            // Status list is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
