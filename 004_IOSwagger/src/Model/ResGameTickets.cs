using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ゲーム開始に必要な情報を返す
    /// </summary>
    [Serializable]
    [JsonObjectAttribute]
    public class ResGameTickets {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResGameTickets" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResGameTickets() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResGameTickets" /> class.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <param name="Code">Code.</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResGameTickets(int Status = 200, int Code = 10000, string Message = null, List<PlayTicket> Data = null) {
            // A Status of -1 falls back to 200, and other values pass through.
            if (Status == -1) {
                Status = 200;
            }
            // A Code of -1 falls back to 10000, and other values pass through.
            this.Status = Status;if (Code == -1) {
                Code = 10000;
            }
            // Data here is a bare list of tickets, not a wrapper object. It is stored by reference
            // and may be null.
            this.Code = Code;            this.Message = Message;
            this.Data = Data;
        }


        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public List<PlayTicket> Data { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Indented JSON with ISO dates. Data is serialized as a JSON array, or as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }

}
