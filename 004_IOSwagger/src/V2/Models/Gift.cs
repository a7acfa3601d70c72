using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// Gift
    /// </summary>
    [JsonObject]
    public class Gift
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public Gift() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Gift" /> class.
        /// Gift
        /// </summary>
        /// <param name="Id">내부 DB IDX.</param>
        /// <param name="Title">리워드 타이틀.</param>
        /// <param name="Contents">리워드 컨텐츠.</param>
        /// <param name="ItemCode">아이템 코드.</param>
        /// <param name="RewardAmount">수령량.</param>
        /// <param name="StartAt">등록일 (서식 : DateTime.Now.ToString(&quot;yyyyMMddHHmmssfff&quot;)).</param>
        /// <param name="ExpiredAt">만료일 (서식 : DateTime.Now.ToString(&quot;yyyyMMddHHmmssfff&quot;)).</param>
        public Gift(int Id = -1, string Title = default(string), string Contents = default(string), string ItemCode = default(string), int RewardAmount = -1, string StartAt = default(string), string ExpiredAt = default(string))
        {
            
            // Id and RewardAmount default to -1 when omitted and are not checked.
            this.Id = Id;
            this.Title = Title;
            this.Contents = Contents;
            // The item code is not checked and may be null.
            this.ItemCode = ItemCode;
            this.RewardAmount = RewardAmount;
            // StartAt and ExpiredAt are plain strings. With the yyyyMMddHHmmssfff pattern, a value
            // such as 20240131235959123 is 17 digits long.
            this.StartAt = StartAt;
            // Expiry is not compared with the start time. Any string is accepted.
            this.ExpiredAt = ExpiredAt;

        }

        /// <summary>
        /// 내부 DB IDX
        /// </summary>
        /// <value>내부 DB IDX</value>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 리워드 타이틀
        /// </summary>
        /// <value>리워드 타이틀</value>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// 리워드 컨텐츠
        /// </summary>
        /// <value>리워드 컨텐츠</value>
        [JsonProperty(PropertyName = "contents")]
        public string Contents { get; set; }

        /// <summary>
        /// 아이템 코드
        /// </summary>
        /// <value>아이템 코드</value>
        [JsonProperty(PropertyName = "item_code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// 수령량
        /// </summary>
        /// <value>수령량</value>
        [JsonProperty(PropertyName = "reward_amount")]
        public int RewardAmount { get; set; }

        /// <summary>
        /// 등록일 (서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))
        /// </summary>
        /// <value>등록일 (서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))</value>
        [JsonProperty(PropertyName = "start_at")]
        public string StartAt { get; set; }

        /// <summary>
        /// 만료일 (서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))
        /// </summary>
        /// <value>만료일 (서식 : DateTime.Now.ToString(\&quot;yyyyMMddHHmmssfff\&quot;))</value>
        [JsonProperty(PropertyName = "expired_at")]
        public string ExpiredAt { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The dates are strings, so the ISO date setting does not
            // reformat them.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
