/*
 * Request body that carries one integer under the JSON key "id". It has a parameterless
 * constructor for deserialization and a ToJson helper that renders the object as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// body for id
    /// </summary>
    [JsonObject]
    public class Bodyid {
        
        [JsonConstructorAttribute]
        public Bodyid() {}
        /// <summary>
        /// Omitting the argument leaves Id at 0.
        /// </summary>
        public Bodyid(int Id = 0) {
            this.Id = Id;
        }

        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
