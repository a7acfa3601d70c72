using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// ResUserListData
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ResUserListData {
        /// <summary>
        /// Deserialisation path; Users stays null when "users" is absent.
        /// </summary>
        [JsonConstructorAttribute]
        public ResUserListData() {}
        /// <summary>
        /// Stores the list reference as given; null is allowed.
        /// </summary>
        public ResUserListData(List<User> Users = null) {
            this.Users = Users;
        }

        /// <summary>
        /// Gets or Sets Users
        /// </summary>
        [JsonProperty(PropertyName = "users")]
        public List<User> Users { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // A null Users serialises as "users": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
