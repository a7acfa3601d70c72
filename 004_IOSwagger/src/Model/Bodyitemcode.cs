/*
 * Request body that carries one string under the JSON key "item_code". It has a parameterless
 * constructor for deserialization and a ToJson helper that renders the object as indented JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// body for item code
    /// </summary>
    [JsonObject]
    public class Bodyitemcode {
        
        [JsonConstructorAttribute]
        public Bodyitemcode() {}
        /// <summary>
        /// Omitting the argument leaves ItemCode null, and ToJson then writes it as a JSON null.
        /// </summary>
        public Bodyitemcode(string ItemCode = null) {
            this.ItemCode = ItemCode;
        }

        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
