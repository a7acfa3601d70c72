using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// StartAt and EndAt are raw strings, so the ISO date setting never formats them and their text
    /// passes through as received.
    /// </summary>
    [JsonObject]
    public class ProducedItem {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ProducedItem" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ProducedItem() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ProducedItem" /> class.
        /// </summary>
        /// <param name="ItemCode">ItemCode.</param>
        /// <param name="Status">Status.</param>
        /// <param name="StartAt">StartAt.</param>
        /// <param name="EndAt">EndAt.</param>
        /// <param name="Count">Count.</param>
        /// <param name="MissionComplete">MissionComplete.</param>
        public ProducedItem(string ItemCode = null, int Status = (int) -1, string StartAt = null, string EndAt = null, int Count = (int) -1, bool MissionComplete = false) {
            this.ItemCode = ItemCode;
            // Status and Count are -1 when omitted in code; MissionComplete defaults to false,
            // which cannot be told apart from a real false.
            this.Status = Status;
            this.StartAt = StartAt;
            this.EndAt = EndAt;
            this.Count = Count;
            // Deserialization bypasses this constructor, so absent ints become 0 rather than -1.
            this.MissionComplete = MissionComplete;
        }
        
        /// <summary>
        /// Gets or Sets ItemCode
        /// </summary>
        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Gets or Sets StartAt
        /// </summary>
        [JsonProperty(PropertyName = "start_at")]
        public string StartAt { get; set; }

        /// <summary>
        /// Gets or Sets EndAt
        /// </summary>
        [JsonProperty(PropertyName = "end_at")]
        public string EndAt { get; set; }

        /// <summary>
        /// Gets or Sets Count
        /// </summary>
        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        /// <summary>
        /// Gets or Sets MissionComplete
        /// </summary>
        [JsonProperty(PropertyName = "mission_complete")]
        public bool MissionComplete { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Date handling does not touch StartAt or EndAt because they are strings, not
            // DateTime.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
