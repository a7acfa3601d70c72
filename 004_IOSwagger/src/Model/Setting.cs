using System;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Setting
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Setting {
        /// <summary>
        /// Newtonsoft uses this empty constructor when reading JSON and then fills each property by
        /// name, so a missing key leaves that property null.
        /// </summary>
        [JsonConstructorAttribute]
        public Setting(){}
        /// <summary>
        /// Every argument is optional and is stored as given; nothing is checked, so any subset of
        /// settings can be built, with the rest left null.
        /// </summary>
        public Setting(
            string Push = null,
            string Bgm = null,
            string Sound = null,
            string Language = null,
            string Notice = null,
            string Help = null,
            SettingPurchase Purchase = null
        )
        {
            this.Push = Push;
            this.Bgm = Bgm;
            this.Sound = Sound;
            this.Language = Language;
            this.Notice = Notice;
            this.Help = Help;
            // Purchase is stored by reference, so later changes to the passed object show through
            // this setting.
            this.Purchase = Purchase;
        }
        

        /// <summary>
        /// Gets or Sets Push
        /// </summary>
        [JsonProperty(PropertyName = "push")]
        public string Push { get; set; }

        /// <summary>
        /// Gets or Sets Bgm
        /// </summary>
        [JsonProperty(PropertyName = "bgm")]
        public string Bgm { get; set; }

        /// <summary>
        /// Gets or Sets Sound
        /// </summary>
        [JsonProperty(PropertyName = "sound")]
        public string Sound { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// Gets or Sets Notice
        /// </summary>
        [JsonProperty(PropertyName = "notice")]
        public string Notice { get; set; }

        /// <summary>
        /// Gets or Sets Help
        /// </summary>
        [JsonProperty(PropertyName = "help")]
        public string Help { get; set; }

        /// <summary>
        /// Gets or Sets Purchase
        /// </summary>
        [JsonProperty(PropertyName = "purchase")]
        public SettingPurchase Purchase { get; set; }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Output is indented for reading. Null properties are still written as JSON null,
            // because no null-value handling is set.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
