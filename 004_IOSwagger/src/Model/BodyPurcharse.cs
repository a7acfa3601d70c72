using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for in-app purchase
    /// </summary>
    [Serializable]
    [JsonObject]
    public class BodyPurcharse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BodyPurcharse" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public BodyPurcharse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BodyPurcharse" /> class.
        /// Initializes a new instance of the <see cref="BodyPurcharse" />class.
        /// </summary>
        /// <param name="Code">Code (required).</param>
        /// <param name="Receipt">Receipt (required).</param>
        public BodyPurcharse(string Code = null, string Receipt = null)
        {
            // to ensure "Code" is required (not null)
            if (Code == null)
            { 
                // Code is checked before Receipt, so a call missing both reports Code.
                throw new InvalidDataException("Code is a required property for BodyPurcharse and cannot be null");
            }
            else
            {
                this.Code = Code;
            }
            // to ensure "Receipt" is required (not null)
            if (Receipt == null)
            { 
                // Only null is refused; the receipt text is stored unchanged, with no length or
                // format check.
                throw new InvalidDataException("Receipt is a required property for BodyPurcharse and cannot be null");
            }
            else
            {
                this.Receipt = Receipt;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Receipt
        /// </summary>
        [JsonProperty(PropertyName = "receipt")]
        public string Receipt { get; set; }

        /// <summary>
        /// Serialises to keys code and receipt; property setters are public, so values may be
        /// changed after the checks ran.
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
