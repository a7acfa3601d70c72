using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Both members are optional and may be null, so callers need to check User and Costumes before
    /// using them.
    /// </summary>
    [JsonObject]
    public class PrivateUserInfo {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateUserInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PrivateUserInfo() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="PrivateUserInfo" /> class.
        /// </summary>
        /// <param name="User">User.</param>
        /// <param name="Costumes">Costumes.</param>
        public PrivateUserInfo(UserInfo User = null, List<CostumeInfo> Costumes = null) {
            this.User = User;
            // The Costumes list is kept by reference.
            this.Costumes = Costumes;
        }
        
        /// <summary>
        /// Gets or Sets User
        /// </summary>
        [JsonProperty(PropertyName = "user")]
        public UserInfo User { get; set; }

        /// <summary>
        /// Gets or Sets Costumes
        /// </summary>
        [JsonProperty(PropertyName = "costumes")]
        public List<CostumeInfo> Costumes { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Nested UserInfo and CostumeInfo are serialized with these same settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
