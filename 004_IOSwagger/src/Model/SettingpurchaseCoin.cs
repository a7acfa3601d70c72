using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// SettingpurchaseCoin
    /// </summary>
    [Serializable]
    [JsonObject]
    public class SettingpurchaseCoin {
        /// <summary>
        /// When reading JSON, a missing "paid" or "free" key leaves the int at 0, not at the -1
        /// constructor default.
        /// </summary>
        [JsonConstructorAttribute]
        public SettingpurchaseCoin(){}
        /// <summary>
        /// Built by hand, any count left unspecified is -1, so 0 from JSON and -1 from code mean
        /// different things.
        /// </summary>
        public SettingpurchaseCoin(
            int Paid = -1,
            int Free = -1
        )
        {
            this.Paid = Paid;
            this.Free = Free;
        }
        

        /// <summary>
        /// Gets or Sets Paid
        /// </summary>
        [JsonProperty(PropertyName = "paid")]
        public int Paid { get; set; }

        /// <summary>
        /// Gets or Sets Free
        /// </summary>
        [JsonProperty(PropertyName = "free")]
        public int Free { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Both counts are always written, including -1 or 0 defaults, since ints are never
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
