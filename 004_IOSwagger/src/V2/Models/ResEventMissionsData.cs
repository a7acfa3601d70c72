using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Mission lists under "attend", "battle" and "build". A list stays null when its key is
    /// absent, which is not the same as an empty list.
    /// </summary>
    [JsonObject]
    public class ResEventMissionsData
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResEventMissionsData" /> class.
        /// Initializes a new instance of the <see cref="ResEventMissionsData" />class.
        /// </summary>
        /// <param name="Attend">Attend.</param>
        /// <param name="Battle">Battle.</param>
        /// <param name="Build">Build.</param>
        [JsonConstructorAttribute]
        public ResEventMissionsData() { }
        /// <summary>
        /// Each list is stored by reference and not copied, so later edits to a caller's list show
        /// here. No empty lists are filled in for nulls.
        /// </summary>
        public ResEventMissionsData(List<EventMission> Attend = null, List<EventMission> Battle = null, List<EventMission> Build = null)
        {
            
            this.Attend = Attend;
            
            this.Battle = Battle;
            
            this.Build = Build;
            
        }

        /// <summary>
        /// Gets or Sets Attend
        /// </summary>
        [JsonProperty(PropertyName = "attend")]
        public List<EventMission> Attend { get; set; }

        /// <summary>
        /// Gets or Sets Battle
        /// </summary>
        [JsonProperty(PropertyName = "battle")]
        public List<EventMission> Battle { get; set; }

        /// <summary>
        /// Gets or Sets Build
        /// </summary>
        [JsonProperty(PropertyName = "build")]
        public List<EventMission> Build { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // A null list is written as null, not as [].
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }


    }
}
