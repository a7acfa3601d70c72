using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for setting
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodysetting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodysetting" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodysetting()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodysetting" /> class.
        /// Initializes a new instance of the <see cref="Bodysetting" />class.
        /// </summary>
        /// <param name="Push">Push (required).</param>
        /// <param name="Bgm">Bgm (required).</param>
        /// <param name="Sound">Sound (required).</param>
        public Bodysetting(string Push = null, string Bgm = null, string Sound = null)
        {
            // to ensure "Push" is required (not null)
            if (Push == null)
            { 
                // The three settings are strings rather than booleans, so any non-null text is
                // accepted.
                throw new InvalidDataException("Push is a required property for Bodysetting and cannot be null");
            }
            else
            {
                this.Push = Push;
            }
            // to ensure "Bgm" is required (not null)
            if (Bgm == null)
            { 
                // Checked only after Push, so a missing Push hides a missing Bgm in the message.
                throw new InvalidDataException("Bgm is a required property for Bodysetting and cannot be null");
            }
            else
            {
                this.Bgm = Bgm;
            }
            // to ensure "Sound" is required (not null)
            if (Sound == null)
            { 
                // Sound is the last check; reaching the assignment below means all three were
                // non-null.
                throw new InvalidDataException("Sound is a required property for Bodysetting and cannot be null");
            }
            else
            {
                this.Sound = Sound;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Push
        /// </summary>
        [JsonProperty(PropertyName = "push")]
        public string Push { get; set; }

        /// <summary>
        /// Gets or Sets Bgm
        /// </summary>
        [JsonProperty(PropertyName = "bgm")]
        public string Bgm { get; set; }

        /// <summary>
        /// Gets or Sets Sound
        /// </summary>
        [JsonProperty(PropertyName = "sound")]
        public string Sound { get; set; }

        /// <summary>
        /// Emits push, bgm and sound keys; values set later through the public setters are not
        /// rechecked.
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
