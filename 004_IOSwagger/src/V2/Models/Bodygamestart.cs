using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Game start body. Only null is rejected, so an empty room id or an empty player list passes
    /// the checks.
    /// </summary>
    [JsonObject]
    public class Bodygamestart {

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodygamestart" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodygamestart() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodygamestart" /> class.
        /// </summary>
        public Bodygamestart(string RoomId=null, List<GamePlayer> Players=null) {
            // to ensure "RoomId" is required (not null)
            if (RoomId == null) {
                // RoomId is checked first, so when both arguments are null this is the message
                // reported.
                throw new InvalidDataException("RoomId is a required property for Bodygamestart and cannot be null");
            } else {
                this.RoomId = RoomId;
            }
            // to ensure "Players" is required (not null)
            if (Players == null) {
                throw new InvalidDataException("Players is a required property for Bodygamestart and cannot be null");
            } else {
                this.Players = Players;
            }
        }

        /// <summary>
        /// Gets or Sets RoomId
        /// </summary>
        [JsonProperty(PropertyName = "room_id")]
        public string RoomId { get; set; }

    
        /// <summary>
        /// Gets or Sets Players
        /// </summary>
        [JsonProperty(PropertyName = "players")]
        public List<GamePlayer> Players { get; set; }
        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.IsoDateFormat });
        }

    }
}
