using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// body for value
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodyvalue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyvalue" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodyvalue()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyvalue" /> class.
        /// Initializes a new instance of the <see cref="Bodyvalue" />class.
        /// </summary>
        /// <param name="Value">Value (required).</param>
        public Bodyvalue(int Value = -1)
        {
            // to ensure "Value" is required (not -1)
            if (Value == -1)
            { 
                // -1 marks "not supplied", so a value of -1 cannot be sent; 0 and other negatives
                // pass.
                throw new InvalidDataException("Value is a required property for Bodyvalue and cannot be null");
            }
            else
            {
                // Any other int is accepted, including 0 and negatives other than -1.
                this.Value = Value;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; }

        /// <summary>
        /// Serialises as a single value key.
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
