using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Character info
    /// </summary>
    [Serializable]
    [JsonObject]
    public class CostumeInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CostumeInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public CostumeInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CostumeInfo" /> class.
        /// Initializes a new instance of the <see cref="CostumeInfo" />class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Code">Code (default to &quot;BU_101&quot;).</param>
        /// <param name="Grade">Grade.</param>
        /// <param name="Lv">Lv.</param>
        public CostumeInfo(int Id = -1, string Code = "BU_101", int Grade = -1, int Lv = -1)
        {
            // Id, Grade and Lv are not checked; omitted values are stored as -1.
            this.Id = Id;
            // use default value if no "Code" provided
            if (Code == null)
            {
                // An explicit null falls back to the default code "BU_101".
                this.Code = "BU_101";
            }
            else
            {
                this.Code = Code;
            }
            this.Grade = Grade;
            // No range check; a level of -1 means only that none was given.
            this.Lv = Lv;
        }

        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Grade
        /// </summary>
        [JsonProperty(PropertyName = "grade")]
        public int Grade { get; set; }

        /// <summary>
        /// Gets or Sets Lv
        /// </summary>
        [JsonProperty(PropertyName = "lv")]
        public int Lv { get; set; }

        public string ToJson()
        {
            // Output keys are id, code, grade and lv.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
