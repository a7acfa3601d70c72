using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for anonymous login
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodyuuid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyuuid" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodyuuid()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodyuuid" /> class.
        /// Initializes a new instance of the <see cref="Bodyuuid" />class.
        /// </summary>
        /// <param name="Uuid">Uuid (required).</param>
        public Bodyuuid(string Uuid = null)
        {
            // to ensure "Uuid" is required (not null)
            if (Uuid == null)
            { 
                // Only null is refused; the uuid text is not checked for format.
                throw new InvalidDataException("Uuid is a required property for Bodyuuid and cannot be null");
            }
            else
            {
                // Stored verbatim; no trimming or case change is applied.
                this.Uuid = Uuid;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Uuid
        /// </summary>
        [JsonProperty(PropertyName = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// Produces an indented object with a single uuid key.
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
