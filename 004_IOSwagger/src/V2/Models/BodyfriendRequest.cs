using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Friend request body. In the checked constructor -1 means "not given", so neither id may be
    /// -1. The parameterless constructor skips these checks for JSON deserialization.
    /// </summary>
    [JsonObject]
    public class BodyfriendRequest {

        /// <summary>
        /// Initializes a new instance of the <see cref="BodyfriendRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public BodyfriendRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BodyfriendRequest" /> class.
        /// </summary>
        public BodyfriendRequest(int Requester=-1, int Target=-1) {
            // to ensure "Requester" is required (not null)
            if (Requester == -1) {
                throw new InvalidDataException("Requester is a required property for BodyfriendRequest and cannot be null");
            } else {
                this.Requester = Requester;
            }
            // to ensure "Target" is required (not null)
            if (Target == -1) {
                throw new InvalidDataException("Target is a required property for BodyfriendRequest and cannot be null");
            } else {
                this.Target = Target;
            }
        }

        /// <summary>
        /// Gets or Sets Requester
        /// </summary>
        [JsonProperty(PropertyName = "requester")]
        public int Requester { get; set; }

        /// <summary>
        /// Gets or Sets Target
        /// </summary>
        [JsonProperty(PropertyName = "target")]
        public int Target { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Indented output with ISO dates. Both ids are written even if left at 0 by the
            // parameterless constructor.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
