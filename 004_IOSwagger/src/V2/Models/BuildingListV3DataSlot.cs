using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingListV3DataSlot
    /// </summary>
    [JsonObject]
    public class BuildingListV3DataSlot
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingListV3DataSlot() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingListV3DataSlot" /> class.
        /// BuildingListV3DataSlot
        /// </summary>
        /// <param name="ProductItemcode">건물에서 생산될 아이템 코드.</param>
        /// <param name="ItemCount">아이템 수.</param>
        /// <param name="ProductStartDate">아이템 생산 시작일.</param>
        /// <param name="ProductEndDate">아이템 생산 종료일.</param>
        public BuildingListV3DataSlot(string ProductItemcode = default(string), int ItemCount = -1, string ProductStartDate = default(string), string ProductEndDate = default(string))
        {
            
            // to ensure "ProductItemcode" is required (not null)
            if (ProductItemcode == null)
            {
                // Checks run in parameter order and the first failing field is the one reported.
                throw new InvalidDataException("ProductItemcode is a required property for BuildingListV3DataSlot and cannot be null");
            }
            else
            {
                this.ProductItemcode = ProductItemcode;
            }

            // to ensure "ItemCount" is required (not null)
            if (ItemCount == -1)
            {
                // -1 marks "not given" for this int. An explicit -1 throws, while 0 and other
                // negative numbers are accepted.
                throw new InvalidDataException("ItemCount is a required property for BuildingListV3DataSlot and cannot be null");
            }
            else
            {
                this.ItemCount = ItemCount;
            }

            // to ensure "ProductStartDate" is required (not null)
            if (ProductStartDate == null)
            {
                // The production start date is kept as a plain string. Only null is rejected, and
                // no format is enforced.
                throw new InvalidDataException("ProductStartDate is a required property for BuildingListV3DataSlot and cannot be null");
            }
            else
            {
                this.ProductStartDate = ProductStartDate;
            }

            // to ensure "ProductEndDate" is required (not null)
            if (ProductEndDate == null)
            {
                // The end date is not compared with the start date. Any non-null string is
                // accepted.
                throw new InvalidDataException("ProductEndDate is a required property for BuildingListV3DataSlot and cannot be null");
            }
            else
            {
                this.ProductEndDate = ProductEndDate;
            }
        }

        /// <summary>
        /// 건물에서 생산될 아이템 코드
        /// </summary>
        /// <value>건물에서 생산될 아이템 코드</value>
        [JsonProperty(PropertyName = "product_itemcode")]
        public string ProductItemcode { get; set; }

        /// <summary>
        /// 아이템 수
        /// </summary>
        /// <value>아이템 수</value>
        [JsonProperty(PropertyName = "item_count")]
        public int ItemCount { get; set; }

        /// <summary>
        /// 아이템 생산 시작일
        /// </summary>
        /// <value>아이템 생산 시작일</value>
        [JsonProperty(PropertyName = "product_start_date")]
        public string ProductStartDate { get; set; }

        /// <summary>
        /// 아이템 생산 종료일
        /// </summary>
        /// <value>아이템 생산 종료일</value>
        [JsonProperty(PropertyName = "product_end_date")]
        public string ProductEndDate { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The dates are strings, so the ISO date setting does not
            // change them.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
