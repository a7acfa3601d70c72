using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Every int defaults to -1 when built in code, but to 0 when deserialized, so code that checks
    /// for -1 only catches objects built by hand.
    /// </summary>
    [JsonObject]
    public class Mission {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Mission" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Mission() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="Mission" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Type">Type.</param>
        /// <param name="CurrentStep">CurrentStep.</param>
        /// <param name="CurrentCount">CurrentCount.</param>
        public Mission(int Id = (int) -1, string Type = null, int CurrentStep = (int) -1, int CurrentCount = (int) -1) {
            this.Id = Id;
            this.Type = Type;
            this.CurrentStep = CurrentStep;
            // An omitted CurrentStep or CurrentCount is stored as -1, not 0.
            this.CurrentCount = CurrentCount;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets CurrentStep
        /// </summary>
        [JsonProperty(PropertyName = "current_step")]
        public int CurrentStep { get; set; }

        /// <summary>
        /// Gets or Sets CurrentCount
        /// </summary>
        [JsonProperty(PropertyName = "current_count")]
        public int CurrentCount { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Type is written as "type"; a null Type comes out as JSON null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
