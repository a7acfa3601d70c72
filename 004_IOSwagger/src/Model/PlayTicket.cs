using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Ticket code and amount; neither field is checked.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class PlayTicket
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayTicket" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public PlayTicket()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayTicket" /> class.
        /// Initializes a new instance of the <see cref="PlayTicket" />class.
        /// </summary>
        /// <param name="Code">Code.</param>
        /// <param name="Amount">Amount.</param>
        public PlayTicket(string Code = null, int Amount = -1)
        {
            this.Code = Code;
            // An omitted Amount is stored as -1.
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
        /// Serialises code and amount with indentation.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                DateFormatHandling= DateFormatHandling.IsoDateFormat
            });
        }
    }
}
