using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// body for gift
    /// </summary>
    [JsonObject]
    public class Bodygift {
        
        /// <summary>
        /// The parameterless constructor is the one Json.NET uses; properties are filled in after
        /// it runs.
        /// </summary>
        [JsonConstructorAttribute]
        public Bodygift() {}
        /// <summary>
        /// Defaults are a null item code and an amount of 0.
        /// </summary>
        public Bodygift(string ItemCode = null, int RewardAmount = 0) {
            this.ItemCode = ItemCode;
            this.RewardAmount = RewardAmount;
        }

        /// <summary>
        /// Serialized under the snake_case names the server expects.
        /// </summary>
        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        [JsonProperty(PropertyName = "reward_amount")]
        public int RewardAmount { get; set; }

        /// <summary>
        /// Indented output; member names follow the JsonProperty names.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
