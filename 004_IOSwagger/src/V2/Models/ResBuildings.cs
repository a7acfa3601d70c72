using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The envelope defaults Status to 200 and Code to 10000; Data holds BuildingUpdateInfo items,
    /// unlike ResBuildingListV3.
    /// </summary>
    [JsonObject]
    public class ResBuildings {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuildings" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResBuildings() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuildings" /> class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResBuildings(int Status = (int) 200, int Code = (int) 10000, string Message = null, List<BuildingUpdateInfo> Data = null) {
            // use default value if no "Status" provided
            if (Status == -1) {
                // Replaces the -1 sentinel with 200.
                this.Status = (int) 200;
            }
            else {
                this.Status = Status;
            }
            // use default value if no "Code" provided
            if (Code == -1) {
                // Replaces the -1 sentinel with 10000.
                this.Code = (int) 10000;
            }
            else {
                this.Code = Code;
            }
            this.Message = Message;
            // Data may be null, and the list is not copied.
            this.Data = Data;
        }
        
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets Data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public List<BuildingUpdateInfo> Data { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Under deserialization this constructor is not used, so no defaulting happens.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
