using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Device and market details sent inside Bodynexon. All eight strings are required, but only
    /// null is rejected; an empty string passes.
    /// </summary>
    [JsonObject]
    public class BodynexonMeta {

        /// <summary>
        /// Initializes a new instance of the <see cref="BodynexonMeta" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public BodynexonMeta() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BodynexonMeta" /> class.
        /// </summary>
        public BodynexonMeta(string Countrycode=null, string Ostype=null, string Osversion=null, string Marketid=null, string Language=null, string Channeling=null, string Appplayercode=null, string Adid=null) {
            // to ensure "Countrycode" is required (not null)
            if (Countrycode == null) {
                // The checks run in parameter order, and the first null stops construction. For
                // example, Ostype and Adid both null reports only Ostype.
                throw new InvalidDataException("Countrycode is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Countrycode = Countrycode;
            }
            // to ensure "Ostype" is required (not null)
            if (Ostype == null) {
                throw new InvalidDataException("Ostype is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Ostype = Ostype;
            }
            // to ensure "Osversion" is required (not null)
            if (Osversion == null) {
                throw new InvalidDataException("Osversion is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Osversion = Osversion;
            }
            // to ensure "Marketid" is required (not null)
            if (Marketid == null) {
                throw new InvalidDataException("Marketid is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Marketid = Marketid;
            }
            // to ensure "Language" is required (not null)
            if (Language == null) {
                throw new InvalidDataException("Language is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Language = Language;
            }
            // to ensure "Channeling" is required (not null)
            if (Channeling == null) {
                throw new InvalidDataException("Channeling is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Channeling = Channeling;
            }
            // to ensure "Appplayercode" is required (not null)
            if (Appplayercode == null) {
                throw new InvalidDataException("Appplayercode is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Appplayercode = Appplayercode;
            }
            // to ensure "Adid" is required (not null)
            if (Adid == null) {
                throw new InvalidDataException("Adid is a required property for BodynexonMeta and cannot be null");
            } else {
                this.Adid = Adid;
            }
        }

        /// <summary>
        /// Gets or Sets Countrycode
        /// </summary>
        [JsonProperty(PropertyName = "countrycode")]
        public string Countrycode { get; set; }

        /// <summary>
        /// Gets or Sets Ostype
        /// </summary>
        [JsonProperty(PropertyName = "ostype")]
        public string Ostype { get; set; }

        /// <summary>
        /// Gets or Sets Osversion
        /// </summary>
        [JsonProperty(PropertyName = "osversion")]
        public string Osversion { get; set; }

        /// <summary>
        /// Gets or Sets Marketid
        /// </summary>
        [JsonProperty(PropertyName = "marketid")]
        public string Marketid { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// Gets or Sets Channeling
        /// </summary>
        [JsonProperty(PropertyName = "channeling")]
        public string Channeling { get; set; }

        /// <summary>
        /// Gets or Sets Appplayercode
        /// </summary>
        [JsonProperty(PropertyName = "appplayercode")]
        public string Appplayercode { get; set; }

        /// <summary>
        /// Gets or Sets Adid
        /// </summary>
        [JsonProperty(PropertyName = "adid")]
        public string Adid { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // The parameterless constructor can leave fields null, and they are then written as
            // JSON nulls.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
