using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace IO.Swagger.V2.Models
{
    /// <summary>
    /// ClearEpisodeV3Data
    /// </summary>
    [JsonObject]
    public class ClearEpisodeV3Data
    {

        /// <summary>
        /// JsonConstructorAttribute
        /// </summary>
        [JsonConstructorAttribute]
        public ClearEpisodeV3Data() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClearEpisodeV3Data" /> class.
        /// ClearEpisodeV3Data
        /// </summary>
        /// <param name="Episode">Episode.</param>
        public ClearEpisodeV3Data(List<string> Episode = default(List<string>))
        {
            
            // to ensure "Episode" is required (not null)
            if (Episode == null)
            {
                // Only null is rejected. An empty list is a valid episode set.
                throw new InvalidDataException("Episode is a required property for ClearEpisodeV3Data and cannot be null");
            }
            else
            {
                // The list is stored by reference, so later additions by the caller appear in this
                // object.
                this.Episode = Episode;
            }
        }

        /// <summary>
        /// Gets or Sets Episode
        /// </summary>
        [JsonProperty(PropertyName = "episode")]
        public List<string> Episode { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented JSON, with the episodes written as an array of strings.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { 
                DateFormatHandling = DateFormatHandling.IsoDateFormat
            });
        }
    }
}
