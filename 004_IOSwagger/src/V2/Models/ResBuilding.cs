using System;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// Same envelope as ResAccount: Status and Code take their defaults of 200 and 10000 when
    /// omitted or given as -1.
    /// </summary>
    [JsonObject]
    public class ResBuilding {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuilding" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResBuilding() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuilding" /> class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResBuilding(int Status = (int) 200, int Code = (int) 10000, string Message = null, BuildingInfo Data = null) {
            // use default value if no "Status" provided
            if (Status == -1) {
                // The value -1 is mapped to 200.
                this.Status = (int) 200;
            }
            else {
                this.Status = Status;
            }
            // use default value if no "Code" provided
            if (Code == -1) {
                // The value -1 is mapped to 10000.
                this.Code = (int) 10000;
            }
            else {
                this.Code = Code;
            }
            this.Message = Message;
            // Data holds a single BuildingInfo and may be null.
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
        public BuildingInfo Data { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // Absent status and code deserialize to 0, because this constructor is skipped.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
