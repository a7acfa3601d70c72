using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Nickname change body. A null nickname or an AccountIdx of -1 is rejected, while an empty
    /// nickname is accepted.
    /// </summary>
    [JsonObject]
    public class Bodynickname {

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynickname" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodynickname() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodynickname" /> class.
        /// </summary>
        public Bodynickname(string Nickname=null, int AccountIdx=-1) {
            // to ensure "Nickname" is required (not null)
            if (Nickname == null) {
                throw new InvalidDataException("Nickname is a required property for Bodynickname and cannot be null");
            } else {
                this.Nickname = Nickname;
            }
            // to ensure "AccountIdx" is required (not null)
            if (AccountIdx == -1) {
                // -1 is the "not given" marker, so account index -1 cannot be sent through this
                // constructor.
                throw new InvalidDataException("AccountIdx is a required property for Bodynickname and cannot be null");
            } else {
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
        public int AccountIdx { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
