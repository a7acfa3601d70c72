using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ResFriendsData
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResFriendsData {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriendsData" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResFriendsData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriendsData" /> class.
        /// </summary>
        /// <param name="Friends">Friends.</param>
        /// <param name="Requested">Requested.</param>
        /// <param name="Received">Received.</param>
        public ResFriendsData(List<FriendsRequest> Friends = null, List<FriendsRequest> Requested = null, List<FriendsRequest> Received = null) {
            // All three lists are stored by reference, so the caller keeps sharing them. Each may
            // be null, which is different from an empty list.
            this.Friends = Friends;
            this.Requested = Requested;
            // Friends, Requested and Received all use the element type FriendsRequest.
            this.Received = Received;
        }


        /// <summary>
        /// Gets or Sets Friends
        /// </summary>
        [JsonProperty(PropertyName = "friends")]
        public List<FriendsRequest> Friends { get; set; }

        /// <summary>
        /// Gets or Sets Requested
        /// </summary>
        [JsonProperty(PropertyName = "requested")]
        public List<FriendsRequest> Requested { get; set; }

        /// <summary>
        /// Gets or Sets Received
        /// </summary>
        [JsonProperty(PropertyName = "received")]
        public List<FriendsRequest> Received { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. A null list is written as null, and an empty list as
            // [].
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
