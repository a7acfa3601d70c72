using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingUpdateInfoUpdateinfo
    /// </summary>
    [JsonObject]
    public class BuildingUpdateInfoUpdateinfo
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingUpdateInfoUpdateinfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingUpdateInfoUpdateinfo" /> class.
        /// BuildingUpdateInfoUpdateinfo
        /// </summary>
        /// <param name="ItemCode">아이템 코드.</param>
        /// <param name="Status">상태 (0: 건설무시 중, 1: 건설 중, 2: 건설 완료).</param>
        /// <param name="StartAt">건물 업그레이드 시작 시간.</param>
        /// <param name="EndAt">저장일(서식 : DateTime.Now.ToString(&quot;yyyyMMddHHmmssfff&quot;)).</param>
        public BuildingUpdateInfoUpdateinfo(string ItemCode = default(string), int Status = -1, string StartAt = default(string), string EndAt = default(string))
        {
            
            // None of these fields are checked, so nulls and -1 pass straight through to the JSON.
            this.ItemCode = ItemCode;
            // Status defaults to -1 when omitted. That value lies outside the 0 to 2 range
            // described for this field and is not rejected.
            this.Status = Status;
            this.StartAt = StartAt;
            // StartAt and EndAt are plain strings. No format is checked, for example against the
            // yyyyMMddHHmmssfff pattern in the doc text.
            this.EndAt = EndAt;

        }

        /// <summary>
        /// 아이템 코드
        /// </summary>
        /// <value>아이템 코드</value>
        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// 상태 (0: 건설무시 중, 1: 건설 중, 2: 건설 완료)
        /// </summary>
        /// <value>상태 (0: 건설무시 중, 1: 건설 중, 2: 건설 완료)</value>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// 건물 업그레이드 시작 시간
        /// </summary>
        /// <value>건물 업그레이드 시작 시간</value>
        [JsonProperty(PropertyName = "start_at")]
        public string StartAt { get; set; }

        /// <summary>
        /// 저장일(서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))
        /// </summary>
        /// <value>저장일(서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))</value>
        [JsonProperty(PropertyName = "end_at")]
        public string EndAt { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The timestamps are strings, so the ISO date setting
            // leaves them as they are.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
