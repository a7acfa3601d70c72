using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Client;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Gift
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Gift
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gift" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public Gift()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Gift" /> class.
        /// Initializes a new instance of the <see cref="Gift" />class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="Title">Title.</param>
        /// <param name="RewardValue">RewardValue.</param>
        /// <param name="ExpiredAt">ExpiredAt.</param>
        public Gift(TypeEnum? Type = null, string Title = null, int RewardValue = -1, DateTime ExpiredAt = default(DateTime))
        {
            this.Type = Type;
            this.Title = Title;
            this.RewardValue = RewardValue;
            // An omitted ExpiredAt stays default(DateTime), which the date converter will
            // serialise like any other date.
            this.ExpiredAt = ExpiredAt;
        }

        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum TypeEnum
        {
            
            /// <summary>
            /// Enum Coin for value: coin
            /// </summary>
            [EnumMember(Value = "coin")]
            Coin,
            
            /// <summary>
            /// Enum Ruby for value: ruby
            /// </summary>
            [EnumMember(Value = "ruby")]
            Ruby,
            
            /// <summary>
            /// Enum Ticket for value: ticket
            /// </summary>
            [EnumMember(Value = "ticket")]
            Ticket
        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty]
        public TypeEnum? Type { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets RewardValue
        /// </summary>
        [JsonProperty(PropertyName = "reward_value")]
        public int RewardValue { get; set; }

        /// <summary>
        /// Gets or Sets ExpiredAt
        /// </summary>
        [JsonConverter(typeof(IO.Swagger.Client.SwaggerDateConverter))]
        public DateTime ExpiredAt { get; set; }

        /// <summary>
        /// Type has no explicit name, so its key is the property name "Type"; the enum converter
        /// writes the EnumMember text.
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
