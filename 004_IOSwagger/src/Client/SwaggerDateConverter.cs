using System.Globalization;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Client {
    /// <summary>
    /// Reads and writes dates as ISO 8601 text, as the server sends them.
    /// </summary>
    public class SwaggerDateConverter : IsoDateTimeConverter {
        public SwaggerDateConverter() {
            DateTimeStyles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal;
        }
    }
}
