using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// EventMission
    /// </summary>
    [JsonObject]
    public class EventMission
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public EventMission() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventMission" /> class.
        /// EventMission
        /// </summary>
        /// <param name="Id">내부 DB IDX.</param>
        /// <param name="MissionCode">미션 코드.</param>
        /// <param name="MissionCount">완료 횟수.</param>
        /// <param name="Status">상태(미션클리어:1).</param>
        public EventMission(int Id = -1, string MissionCode = default(string), int MissionCount = -1, int Status = -1)
        {
            
            // Id, MissionCount and Status default to -1 when omitted and are stored unchecked.
            this.Id = Id;
            this.MissionCode = MissionCode;
            this.MissionCount = MissionCount;
            // Status is documented as 1 for a cleared mission. The default of -1 is therefore
            // neither cleared nor any other listed state.
            this.Status = Status;

        }

        /// <summary>
        /// 내부 DB IDX
        /// </summary>
        /// <value>내부 DB IDX</value>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 미션 코드
        /// </summary>
        /// <value>미션 코드</value>
        [JsonProperty(PropertyName = "mission_code")]
        public string MissionCode { get; set; }

        /// <summary>
        /// 완료 횟수
        /// </summary>
        /// <value>완료 횟수</value>
        [JsonProperty(PropertyName = "mission_count")]
        public int MissionCount { get; set; }

        /// <summary>
        /// 상태(미션클리어:1)
        /// </summary>
        /// <value>상태(미션클리어:1)</value>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The ISO date setting has no effect because there are no
            // DateTime fields.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
