using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Body for cyletix login
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Bodynexonlogin
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexonlogin" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodynexonlogin()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexonlogin" /> class.
        /// Initializes a new instance of the <see cref="Bodynexonlogin" />class.
        /// </summary>
        /// <param name="NpToken">NpToken (required).</param>
        /// <param name="NpSn">NpSn (required).</param>
        public Bodynexonlogin(string NpToken = null, string NpSn = null)
        {
            // to ensure "NpToken" is required (not null)
            if (NpToken == null)
            { 
                // Note the parameter order: token first, then serial, the reverse of Bodynexon;
                // positional calls must match.
                throw new InvalidDataException("NpToken is a required property for Bodynexonlogin and cannot be null");
            }
            else
            {
                this.NpToken = NpToken;
            }
            // to ensure "NpSn" is required (not null)
            if (NpSn == null)
            { 
                // An empty string is accepted; only null fails this check.
                throw new InvalidDataException("NpSn is a required property for Bodynexonlogin and cannot be null");
            }
            else
            {
                this.NpSn = NpSn;
            }
            
        }

        
        /// <summary>
        /// Gets or Sets NpToken
        /// </summary>
        [JsonProperty(PropertyName = "np_token")]
        public string NpToken { get; set; }

        /// <summary>
        /// Gets or Sets NpSn
        /// </summary>
        [JsonProperty(PropertyName = "np_sn")]
        public string NpSn { get; set; }

        /// <summary>
        /// Produces indented JSON with keys np_token and np_sn; the parameterless constructor skips
        /// all checks, so nulls can appear here.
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
