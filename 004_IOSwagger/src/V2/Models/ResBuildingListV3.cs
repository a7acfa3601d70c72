using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IO.Swagger.V2.Models {
    /// <summary>
    /// The envelope defaults Status to 200 and Code to 10000; Data is a list of BuildingListV3Data,
    /// the same element type as MainSceneV3Data.Buildings.
    /// </summary>
    [JsonObject]
    public class ResBuildingListV3 {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuildingListV3" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ResBuildingListV3() {}
        /// <summary>
        /// Initializes a new instance of the <see cref="ResBuildingListV3" /> class.
        /// </summary>
        /// <param name="Status">Status (default to 200).</param>
        /// <param name="Code">Code (default to 10000).</param>
        /// <param name="Message">Message.</param>
        /// <param name="Data">Data.</param>
        public ResBuildingListV3(int Status = (int) 200, int Code = (int) 10000, string Message = null, List<BuildingListV3Data> Data = null) {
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
            // The list is stored by reference and may be null.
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
        public List<BuildingListV3Data> Data { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // An empty list serializes as [], while a null one serializes as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings {
                DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat
            });
        }
    }
}
