using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingProducingItems
    /// </summary>
    [JsonObject]
    public class BuildingProducingItems
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingProducingItems() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingProducingItems" /> class.
        /// BuildingProducingItems
        /// </summary>
        /// <param name="Id">내부 DB IDX.</param>
        /// <param name="BuildingCode">건물 코드.</param>
        /// <param name="BuildingLevel">건물 레벨.</param>
        /// <param name="ProducedItems">ProducedItems.</param>
        public BuildingProducingItems(int Id = -1, string BuildingCode = "건물코드 마스터 데이터 참조", int BuildingLevel = -1, List<ProducedItem> ProducedItems = default(List<ProducedItem>))
        {
            
            // Id and BuildingLevel default to -1 when omitted and are stored unchecked.
            this.Id = Id;
            // An explicit null is replaced by the same placeholder text used as the parameter
            // default, so BuildingCode is never null after this constructor.
            if (BuildingCode == null)
            {
                this.BuildingCode = "건물코드 마스터 데이터 참조";
            } else
            {
                // An empty string is not null and is kept as given.
                this.BuildingCode = BuildingCode;
            }
            this.BuildingLevel = BuildingLevel;
            // A null list is allowed here and is serialized as null, not as an empty array.
            this.ProducedItems = ProducedItems;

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
        /// Gets or Sets ProducedItems
        /// </summary>
        [JsonProperty(PropertyName = "produced_items")]
        public List<ProducedItem> ProducedItems { get; set; }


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
