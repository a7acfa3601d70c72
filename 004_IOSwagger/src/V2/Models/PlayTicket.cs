using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The shape matches PurchaseConsume except that the key is "amount" rather than "value".
    /// </summary>
    [JsonObject]
    public class PlayTicket {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayTicket" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PlayTicket() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayTicket" /> class.
        /// </summary>
        /// <param name="Code">Code.</param>
        /// <param name="Amount">Amount.</param>
        public PlayTicket(string Code = null, int Amount = (int) -1) {
            this.Code = Code;
            // Amount is -1 when omitted in code, and 0 when absent in JSON.
            this.Amount = Amount;
        }
        
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public int Amount { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Indented output with ISO dates; there are no date fields.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
