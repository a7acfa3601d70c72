using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Holds a single CostumeInfo under the key "costume". It stays null if the reply omits that
    /// key.
    /// </summary>
    [JsonObject]
    public class ResEvolveCostumeData
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ResEvolveCostumeData" /> class.
        /// Initializes a new instance of the <see cref="ResEvolveCostumeData" />class.
        /// </summary>
        /// <param name="Costume">所有しているコスチューム.</param>
        [JsonConstructorAttribute]
        public ResEvolveCostumeData() { }
        /// <summary>
        /// Stores the given reference as is. A null argument leaves Costume null.
        /// </summary>
        public ResEvolveCostumeData(CostumeInfo Costume = null)
        {
            
            this.Costume = Costume;
            
        }

        /// <summary>
        /// 所有しているコスチューム
        /// </summary>
        /// <value>所有しているコスチューム</value>
        [JsonProperty(PropertyName = "costume")]
        public CostumeInfo Costume { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // A null Costume is written as "costume": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }

    }
}
