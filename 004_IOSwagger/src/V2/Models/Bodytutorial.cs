using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Bodytutorial
    /// </summary>
    [JsonObject]
    public class Bodytutorial
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Bodytutorial() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodytutorial" /> class.
        /// Bodytutorial
        /// </summary>
        /// <param name="TutorialCode">튜토리얼코드(STORY, SURVIVAL).</param>
        /// <param name="UserIdx">유저 IDX.</param>
        public Bodytutorial(string TutorialCode = default(string), int UserIdx = -1)
        {
            
            // No check is made, so a null tutorial code is stored and serialized as null.
            this.TutorialCode = TutorialCode;
            // UserIdx defaults to -1 when omitted. That value is not rejected and is sent as -1.
            this.UserIdx = UserIdx;

        }

        /// <summary>
        /// 튜토리얼코드(STORY, SURVIVAL)
        /// </summary>
        /// <value>튜토리얼코드(STORY, SURVIVAL)</value>
        [JsonProperty(PropertyName = "tutorial_code")]
        public string TutorialCode { get; set; }

        /// <summary>
        /// 유저 IDX
        /// </summary>
        /// <value>유저 IDX</value>
        [JsonProperty(PropertyName = "user_idx")]
        public int UserIdx { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect here because there
            // are no DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
