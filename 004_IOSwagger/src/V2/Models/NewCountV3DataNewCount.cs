using System;
using System.IO;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Count uses -1 as its "missing" marker, so a real count of -1 cannot be built with this
    /// constructor, though it can be set through the property.
    /// </summary>
    [JsonObject]
    public class NewCountV3DataNewCount {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NewCountV3DataNewCount" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public NewCountV3DataNewCount() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="NewCountV3DataNewCount" /> class.
        /// </summary>
        /// <param name="Type">Type (required).</param>
        /// <param name="Count">Count (required).</param>
        public NewCountV3DataNewCount(string Type = null, int Count = (int) -1) {
            // to ensure "Type" is required (not null)
            if (Type == null) {
                // Type is checked first, so when both Type and Count are missing the exception
                // names Type.
                throw new InvalidDataException("Type is a required property for NewCountV3DataNewCount and cannot be null");
            }
            else {
                this.Type = Type;
            }
            // to ensure "Count" is required (not null)
            if (Count == -1) {
                // The message says "null", but the test is for the -1 sentinel because an int
                // cannot be null.
                throw new InvalidDataException("Count is a required property for NewCountV3DataNewCount and cannot be null");
            }
            else {
                this.Count = Count;
            }
        }
        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Count
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented output with ISO dates; this type has no date fields.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
