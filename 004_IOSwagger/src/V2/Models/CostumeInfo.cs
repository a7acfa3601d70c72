using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// CostumeInfo
    /// </summary>
    [JsonObject]
    public class CostumeInfo
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public CostumeInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CostumeInfo" /> class.
        /// CostumeInfo
        /// </summary>
        /// <param name="CostumeCode">CostumeCode.</param>
        /// <param name="Equiped">Equiped.</param>
        public CostumeInfo(string CostumeCode = "BU_101", bool Equiped = default(bool))
        {
            
            // An explicit null falls back to the same code used as the parameter default, so
            // CostumeCode is never null after construction.
            if (CostumeCode == null)
            {
                this.CostumeCode = "BU_101";
            } else
            {
                this.CostumeCode = CostumeCode;
            }
            // Equiped defaults to false when omitted.
            this.Equiped = Equiped;

        }

        /// <summary>
        /// Gets or Sets CostumeCode
        /// </summary>
        [JsonProperty(PropertyName = "costume_code")]
        public string CostumeCode { get; set; }

        /// <summary>
        /// Gets or Sets Equiped
        /// </summary>
        [JsonProperty(PropertyName = "equiped")]
        public bool Equiped { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect because there are no
            // DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
