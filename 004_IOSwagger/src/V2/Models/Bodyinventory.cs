using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Inventory body with no checks. UserIdx defaults to -1 and is sent as -1 if not given, and
    /// Items may be null.
    /// </summary>
    [JsonObject]
    public class Bodyinventory {

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyinventory" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodyinventory() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyinventory" /> class.
        /// </summary>
        public Bodyinventory(List<InventoryconsumeItems> Items=null, int UserIdx=-1) {
            this.Items = Items;
            this.UserIdx = UserIdx;
        }

        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public List<InventoryconsumeItems> Items { get; set; }

        /// <summary>
        /// Gets or Sets UserIdx
        /// </summary>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
