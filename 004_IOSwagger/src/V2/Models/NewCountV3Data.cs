using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// NewCount is required when built in code; an empty list passes the check, and only null is
    /// rejected.
    /// </summary>
    [JsonObject]
    public class NewCountV3Data {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NewCountV3Data" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public NewCountV3Data() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="NewCountV3Data" /> class.
        /// </summary>
        /// <param name="NewCount">NewCount (required).</param>
        public NewCountV3Data(List<NewCountV3DataNewCount> NewCount = null) {
            // to ensure "NewCount" is required (not null)
            if (NewCount == null) {
                throw new InvalidDataException("NewCount is a required property for NewCountV3Data and cannot be null");
            }
            else {
                // The caller's list is stored by reference, so later changes to it show through
                // this object.
                this.NewCount = NewCount;
            }
        }
        
        /// <summary>
        /// Gets or Sets NewCount
        /// </summary>
        [JsonProperty(PropertyName = "new_count")]
        public List<NewCountV3DataNewCount> NewCount { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Deserialized instances can still hold a null NewCount if the key is absent.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
