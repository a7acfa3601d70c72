using System.Collections.Generic;

namespace IO.Swagger.Client {
    /// <summary>
    /// API Response: status code, headers and the deserialized body.
    /// </summary>
    public class ApiResponse<T> {
        public int StatusCode { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }

        public T Data { get; private set; }

        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data) {
            this.StatusCode = statusCode;
            this.Headers = headers;
            this.Data = data;
        }
    }
}
