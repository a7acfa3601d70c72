using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Login body for the platform. All four values are required. The id uses -1 as "not given",
    /// while the strings only reject null, so empty strings pass.
    /// </summary>
    [JsonObject]
    public class Bodynexon {

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexon" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodynexon() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynexon" /> class.
        /// </summary>
        public Bodynexon(int PlatformId=-1, string NpSn=null, string NpToken=null, BodynexonMeta Meta=null) {
            // to ensure "PlatformId" is required (not null)
            if (PlatformId == -1) {
                // The checks run in parameter order, so the first missing value is the one named
                // in the exception.
                throw new InvalidDataException("PlatformId is a required property for Bodynexon and cannot be null");
            } else {
                this.PlatformId = PlatformId;
            }
            // to ensure "NpSn" is required (not null)
            if (NpSn == null) {
                throw new InvalidDataException("NpSn is a required property for Bodynexon and cannot be null");
            } else {
                this.NpSn = NpSn;
            }
            // to ensure "NpToken" is required (not null)
            if (NpToken == null) {
                throw new InvalidDataException("NpToken is a required property for Bodynexon and cannot be null");
            } else {
                this.NpToken = NpToken;
            }
            // to ensure "Meta" is required (not null)
            if (Meta == null) {
                // Meta is only checked for null. Its own required fields are enforced by the
                // BodynexonMeta constructor.
                throw new InvalidDataException("Meta is a required property for Bodynexon and cannot be null");
            } else {
                this.Meta = Meta;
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
        /// Gets or Sets Meta
        /// </summary>
        [JsonProperty(PropertyName = "meta")]
        public BodynexonMeta Meta { get; set; }
        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
