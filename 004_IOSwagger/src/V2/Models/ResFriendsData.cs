using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = IO.Swagger.Client.SwaggerDateConverter;
namespace IO.Swagger.V2.Models
{ 
    /// <summary>
    /// Three lists under "friends", "requested" and "received". All share the element type
    /// FriendsRequest, so only the key tells an entry's list apart.
    /// </summary>
    [JsonObject]
    public class ResFriendsData
    { 

        /// <summary>
        /// Initializes a new instance of the <see cref="ResFriendsData" /> class.
        /// Initializes a new instance of the <see cref="ResFriendsData" />class.
        /// </summary>
        /// <param name="Friends">マイフレンドリスト.</param>
        /// <param name="Requested">オファーをかけて相手の承認待ちのリスト.</param>
        /// <param name="Received">申請中のリスト.</param>
        [JsonConstructorAttribute]
        public ResFriendsData() { }
        /// <summary>
        /// Lists are kept by reference, so later edits by the caller show here. A null list stays
        /// null rather than becoming empty.
        /// </summary>
        public ResFriendsData(List<FriendsRequest> Friends = null, List<FriendsRequest> Requested = null, List<FriendsRequest> Received = null)
        {
            
            this.Friends = Friends;
            
            this.Requested = Requested;
            
            this.Received = Received;
            
        }

        /// <summary>
        /// マイフレンドリスト
        /// </summary>
        /// <value>マイフレンドリスト</value>
        [JsonProperty(PropertyName = "friends")]
        public List<FriendsRequest> Friends { get; set; }

        /// <summary>
        /// オファーをかけて相手の承認待ちのリスト
        /// </summary>
        /// <value>オファーをかけて相手の承認待ちのリスト</value>
        [JsonProperty(PropertyName = "requested")]
        public List<FriendsRequest> Requested { get; set; }

        /// <summary>
        /// 申請中のリスト
        /// </summary>
        /// <value>申請中のリスト</value>
        [JsonProperty(PropertyName = "received")]
        public List<FriendsRequest> Received { get; set; }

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
