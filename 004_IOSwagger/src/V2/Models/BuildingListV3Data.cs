using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// BuildingListV3Data
    /// </summary>
    [JsonObject]
    public class BuildingListV3Data
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public BuildingListV3Data() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildingListV3Data" /> class.
        /// BuildingListV3Data
        /// </summary>
        /// <param name="BuildingIdx">건설중인 건물의 인덱스.</param>
        /// <param name="BuildingCode">건물 코드.</param>
        /// <param name="BuildingLevel">현재 건물의 레벨.</param>
        /// <param name="LevelupStartDate">건물 업그레이드 시작일.</param>
        /// <param name="LevelupEndDate">건물 업그레이드 종료일.</param>
        /// <param name="Slot">Slot.</param>
        public BuildingListV3Data(int BuildingIdx = -1, string BuildingCode = default(string), int BuildingLevel = -1, string LevelupStartDate = default(string), string LevelupEndDate = default(string), List<BuildingListV3DataSlot> Slot = default(List<BuildingListV3DataSlot>))
        {
            
            // to ensure "BuildingIdx" is required (not null)
            if (BuildingIdx == -1)
            {
                // -1 serves as the "not given" marker because an int cannot be null. Passing -1
                // explicitly throws just like omitting the argument. Any other value, including 0
                // or a negative number other than -1, is accepted.
                throw new InvalidDataException("BuildingIdx is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                // After this point BuildingIdx is known to differ from -1, but deserialized
                // instances skip this constructor and carry no such guarantee.
                this.BuildingIdx = BuildingIdx;
            }

            // to ensure "BuildingCode" is required (not null)
            if (BuildingCode == null)
            {
                // Only null is rejected, so an empty building code is accepted.
                throw new InvalidDataException("BuildingCode is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                this.BuildingCode = BuildingCode;
            }

            // to ensure "BuildingLevel" is required (not null)
            if (BuildingLevel == -1)
            {
                // Building level uses the same -1 marker. A level of -1 can never be built through
                // this constructor, while 0 is allowed.
                throw new InvalidDataException("BuildingLevel is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                this.BuildingLevel = BuildingLevel;
            }

            // to ensure "LevelupStartDate" is required (not null)
            if (LevelupStartDate == null)
            {
                // The start date is an opaque string. Only null is rejected, and its format is not
                // checked.
                throw new InvalidDataException("LevelupStartDate is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                this.LevelupStartDate = LevelupStartDate;
            }

            // to ensure "LevelupEndDate" is required (not null)
            if (LevelupEndDate == null)
            {
                // The end date is not compared with the start date. Any non-null string, including
                // one earlier than the start, is accepted.
                throw new InvalidDataException("LevelupEndDate is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                this.LevelupEndDate = LevelupEndDate;
            }

            // to ensure "Slot" is required (not null)
            if (Slot == null)
            {
                // Checks run in parameter order and the first failing field decides which error is
                // thrown.
                throw new InvalidDataException("Slot is a required property for BuildingListV3Data and cannot be null");
            }
            else
            {
                // An empty list is accepted, because only null is rejected. The list is stored by
                // reference.
                this.Slot = Slot;
            }
        }

        /// <summary>
        /// 건설중인 건물의 인덱스
        /// </summary>
        /// <value>건설중인 건물의 인덱스</value>
        [JsonProperty(PropertyName = "building_idx")]
        public int BuildingIdx { get; set; }

        /// <summary>
        /// 건물 코드
        /// </summary>
        /// <value>건물 코드</value>
        [JsonProperty(PropertyName = "building_code")]
        public string BuildingCode { get; set; }

        /// <summary>
        /// 현재 건물의 레벨
        /// </summary>
        /// <value>현재 건물의 레벨</value>
        [JsonProperty(PropertyName = "building_level")]
        public int BuildingLevel { get; set; }

        /// <summary>
        /// 건물 업그레이드 시작일
        /// </summary>
        /// <value>건물 업그레이드 시작일</value>
        [JsonProperty(PropertyName = "levelup_start_date")]
        public string LevelupStartDate { get; set; }

        /// <summary>
        /// 건물 업그레이드 종료일
        /// </summary>
        /// <value>건물 업그레이드 종료일</value>
        [JsonProperty(PropertyName = "levelup_end_date")]
        public string LevelupEndDate { get; set; }

        /// <summary>
        /// Gets or Sets Slot
        /// </summary>
        [JsonProperty(PropertyName = "slot")]
        public List<BuildingListV3DataSlot> Slot { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON. The date fields are strings, so the ISO date setting
            // leaves them unchanged.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
