using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// gacha echange info
    /// </summary>
    [Serializable]
    [JsonObject]
    public class GachaInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GachaInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public GachaInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GachaInfo" /> class.
        /// Initializes a new instance of the <see cref="GachaInfo" />class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Value">Value.</param>
        public GachaInfo(string Type = null, string Code = null, int Value = -1)
        {
            this.Type = Type;
            this.Code = Code;
            // Nothing is required; an omitted Value is stored as -1.
            this.Value = Value;
        }

        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; }

        /// <summary>
        /// Serialises type, code and value; Value shows -1 when it was not supplied.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
