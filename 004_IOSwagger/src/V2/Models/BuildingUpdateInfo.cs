using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingUpdateInfo
    /// </summary>
    [JsonObject]
    public class BuildingUpdateInfo
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingUpdateInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingUpdateInfo" /> class.
        /// BuildingUpdateInfo
        /// </summary>
        /// <param name="Id">내부 DB IDX.</param>
        /// <param name="BuildingCode">건물 코드.</param>
        /// <param name="BuildingLevel">건물 레벨.</param>
        /// <param name="Updateinfo">Updateinfo.</param>
        public BuildingUpdateInfo(int Id = -1, string BuildingCode = "건물코드 마스터 데이터 참조", int BuildingLevel = -1, List<BuildingUpdateInfoUpdateinfo> Updateinfo = default(List<BuildingUpdateInfoUpdateinfo>))
        {
            
            // Id and BuildingLevel default to -1 when omitted and are stored unchecked.
            this.Id = Id;
            // An explicit null is replaced by the default placeholder text, so BuildingCode is
            // never null after construction.
            if (BuildingCode == null)
            {
                this.BuildingCode = "건물코드 마스터 데이터 참조";
            } else
            {
                // Any non-null value, including an empty string, is kept as given.
                this.BuildingCode = BuildingCode;
            }
            this.BuildingLevel = BuildingLevel;
            // A null update list is allowed and is serialized as null. A list that is passed in is
            // stored by reference.
            this.Updateinfo = Updateinfo;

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
        /// Gets or Sets Updateinfo
        /// </summary>
        [JsonProperty(PropertyName = "updateinfo")]
        public List<BuildingUpdateInfoUpdateinfo> Updateinfo { get; set; }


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
