using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for cyletix user
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodynexon
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexon" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodynexon()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexon" /> class.
        /// Initializes a new instance of the <see cref="Bodynexon" />class.
        /// </summary>
        /// <param name="PlatformId">PlatformId (required).</param>
        /// <param name="NpSn">NpSn (required).</param>
        /// <param name="NpToken">NpToken (required).</param>
        public Bodynexon(int PlatformId = -1, string NpSn = null, string NpToken = null)
        {
            // to ensure "PlatformId" is required (not -1)
            if (PlatformId == -1)
            { 
                // -1 is the sentinel for an omitted PlatformId, so -1 itself can never be sent
                // through this constructor.
                throw new InvalidDataException("PlatformId is a required property for Bodynexon and cannot be null");
            }
            else
            {
                this.PlatformId = PlatformId;
            }
            // to ensure "NpSn" is required (not null)
            if (NpSn == null)
            { 
                // Only null is rejected; an empty string passes the check and is stored as is.
                throw new InvalidDataException("NpSn is a required property for Bodynexon and cannot be null");
            }
            else
            {
                this.NpSn = NpSn;
            }
            // to ensure "NpToken" is required (not null)
            if (NpToken == null)
            { 
                // Checks run in parameter order, so when several fields are missing the exception
                // names only the first one.
                throw new InvalidDataException("NpToken is a required property for Bodynexon and cannot be null");
            }
            else
            {
                this.NpToken = NpToken;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets PlatformId
        /// </summary>
        [JsonProperty(PropertyName = "platform_id")]
        public int PlatformId { get; set; }

        /// <summary>
        /// Gets or Sets NpSn
        /// </summary>
        [JsonProperty(PropertyName = "np_sn")]
        public string NpSn { get; set; }

        /// <summary>
        /// Gets or Sets NpToken
        /// </summary>
        [JsonProperty(PropertyName = "np_token")]
        public string NpToken { get; set; }

        /// <summary>
        /// Output keys follow the JsonProperty names, e.g. platform_id, np_sn and np_token, not the
        /// C# property names.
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
