using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingInfo
    /// </summary>
    [JsonObject]
    public class BuildingInfo
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingInfo" /> class.
        /// BuildingInfo
        /// </summary>
        /// <param name="Id">내부 DB IDX.</param>
        /// <param name="BuildingCode">건물 코드.</param>
        /// <param name="BuildingLevel">건물 레벨.</param>
        /// <param name="MissionComplete">건설 완료.</param>
        public BuildingInfo(int Id = -1, string BuildingCode = default(string), int BuildingLevel = -1, bool MissionComplete = default(bool))
        {
            
            // Id and BuildingLevel default to -1 when omitted and are stored without any check.
            this.Id = Id;
            // A null building code is kept as null. Nothing here validates it.
            this.BuildingCode = BuildingCode;
            this.BuildingLevel = BuildingLevel;
            // MissionComplete defaults to false when the argument is omitted.
            this.MissionComplete = MissionComplete;

        }

        /// <summary>
        /// 내부 DB IDX
        /// </summary>
        /// <value>내부 DB IDX</value>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 건물 코드
        /// </summary>
        /// <value>건물 코드</value>
        [JsonProperty(PropertyName = "building_code")]
        public string BuildingCode { get; set; }

        /// <summary>
        /// 건물 레벨
        /// </summary>
        /// <value>건물 레벨</value>
        [JsonProperty(PropertyName = "building_level")]
        public int BuildingLevel { get; set; }

        /// <summary>
        /// 건설 완료
        /// </summary>
        /// <value>건설 완료</value>
        [JsonProperty(PropertyName = "mission_complete")]
        public bool MissionComplete { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting does not apply because there are
            // no DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
