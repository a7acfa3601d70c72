using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for nickname user
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodynickname
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynickname" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodynickname()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynickname" /> class.
        /// Initializes a new instance of the <see cref="Bodynickname" />class.
        /// </summary>
        /// <param name="Nickname">Nickname (required).</param>
        /// <param name="AccountIdx">AccountIdx (required).</param>
        public Bodynickname(string Nickname = null, string AccountIdx = null)
        {
            // to ensure "Nickname" is required (not null)
            if (Nickname == null)
            { 
                // Null is rejected but an empty nickname passes unchecked.
                throw new InvalidDataException("Nickname is a required property for Bodynickname and cannot be null");
            }
            else
            {
                this.Nickname = Nickname;
            }
            // to ensure "AccountIdx" is required (not null)
            if (AccountIdx == null)
            { 
                // AccountIdx is a string here, so any text is accepted, including an empty one.
                throw new InvalidDataException("AccountIdx is a required property for Bodynickname and cannot be null");
            }
            else
            {
                this.AccountIdx = AccountIdx;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets Nickname
        /// </summary>
        [JsonProperty(PropertyName = "nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// Gets or Sets AccountIdx
        /// </summary>
        [JsonProperty(PropertyName = "account_idx")]
        public string AccountIdx { get; set; }

        /// <summary>
        /// Objects made through the parameterless constructor or JSON bypass the required checks
        /// and may serialise null fields.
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
