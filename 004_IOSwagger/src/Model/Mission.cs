using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Mission
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Mission
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Mission" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Mission()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mission" /> class.
        /// Initializes a new instance of the <see cref="Mission" />class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Type">Type.</param>
        /// <param name="CurrentStep">CurrentStep (required).</param>
        /// <param name="CurrentCount">CurrentCount (required).</param>
        public Mission(int Id = -1, string Type = null, int CurrentStep = -1, int CurrentCount = -1)
        {
            // to ensure "CurrentStep" is required (not -1)
            if (CurrentStep == -1)
            { 
                // -1 means "not supplied" and is rejected; 0 is accepted as a real step.
                throw new InvalidDataException("CurrentStep is a required property for Mission and cannot be null");
            }
            else
            {
                this.CurrentStep = CurrentStep;
            }
            // to ensure "CurrentCount" is required (not -1)
            if (CurrentCount == -1)
            { 
                // Checked after CurrentStep, so with both missing only CurrentStep is reported.
                throw new InvalidDataException("CurrentCount is a required property for Mission and cannot be null");
            }
            else
            {
                this.CurrentCount = CurrentCount;
            }
            this.Id = Id;
            // Id and Type are optional and set only after both required checks pass.
            this.Type = Type;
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
        /// Serialises id, type, current_step and current_count; an omitted Id appears as -1.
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
