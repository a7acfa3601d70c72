using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResGetCostumesData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGetCostumesData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCostumesData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGetCostumesData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGetCostumesData" /> class.
        /// </summary>
        /// <param name="Costumes">Costumes.</param>
        public ResGetCostumesData(List<CostumeInfo> Costumes = null) {
            // The list is stored by reference and may be null. A null list and an empty list
            // serialize differently.
            this.Costumes = Costumes;
        }


        /// <summary>
        /// Gets or Sets Costumes
        /// </summary>
        [JsonProperty(PropertyName = "costumes")]
        public List<CostumeInfo> Costumes { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Costumes is written as an array or as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
