using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace IO.Swagger.Model {
    /// <summary>
    /// RewardsOfSurvival
    /// </summary>
    [Serializable]
    [JsonObject]
    public class RewardsOfSurvival {
        /// <summary>
        /// Json.NET builds through here, so none of the -1 checks below run on deserialisation; a
        /// missing field reads as 0 and no exception is thrown.
        /// </summary>
        [JsonConstructorAttribute]
        public RewardsOfSurvival() {}
        public RewardsOfSurvival(int Reward = -1, int Bonus = -1, int Mom = -1, int Sum = -1) {
            // to ensure "Reward" is required (not null)
            if (Reward == -1)
            {
                // InvalidDataException comes from System.IO, hence that using directive.
                throw new InvalidDataException("Reward is a required property for RewardsOfSurvival and cannot be null");
            }
            else
            {
                this.Reward = Reward;
            }
            // to ensure "Bonus" is required (not null)
            if (Bonus == -1)
            {
                throw new InvalidDataException("Bonus is a required property for RewardsOfSurvival and cannot be null");
            }
            else
            {
                this.Bonus = Bonus;
            }
            // to ensure "Mom" is required (not null)
            if (Mom == -1)
            {
                throw new InvalidDataException("Mom is a required property for RewardsOfSurvival and cannot be null");
            }
            else
            {
                this.Mom = Mom;
            }
            // to ensure "Sum" is required (not null)
            if (Sum == -1)
            {
                throw new InvalidDataException("Sum is a required property for RewardsOfSurvival and cannot be null");
            }
            else
            {
                this.Sum = Sum;
            }
        }

        /// <summary>
        /// Gets or Sets Reward
        /// </summary>
        [JsonProperty(PropertyName = "reward")]
        public int Reward { get; set; }

        /// <summary>
        /// Gets or Sets Bonus
        /// </summary>
        [JsonProperty(PropertyName = "bonus")]
        public int Bonus { get; set; }

        /// <summary>
        /// Gets or Sets Mom
        /// </summary>
        [JsonProperty(PropertyName = "mom")]
        public int Mom { get; set; }

        /// <summary>
        /// Gets or Sets Sum
        /// </summary>
        [JsonProperty(PropertyName = "sum")]
        public int Sum { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson() {
            // Indented JSON of the four integers.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat });
        }
    }
}
