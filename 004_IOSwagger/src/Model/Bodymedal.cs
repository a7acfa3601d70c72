using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for medal
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodymedal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodymedal" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodymedal()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodymedal" /> class.
        /// Initializes a new instance of the <see cref="Bodymedal" />class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Value">Value (required).</param>
        public Bodymedal(string Type = null, int Value = -1)
        {
            // to ensure "Value" is required (not -1)
            if (Value == -1)
            { 
                // The -1 default doubles as the "not supplied" marker, so a genuine value of -1 is
                // rejected here even though it is a valid int.
                throw new InvalidDataException("Value is a required property for Bodymedal and cannot be null");
            }
            else
            {
                this.Value = Value;
            }
            // Type is optional and may stay null; it is assigned only after Value passes, so a
            // throw leaves no partial object in use.
            this.Type = Type;
            
        }

        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public int Value { get; set; }

        /// <summary>
        /// Serialises with indentation; the ISO date setting has no effect here because no property
        /// is a date.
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
