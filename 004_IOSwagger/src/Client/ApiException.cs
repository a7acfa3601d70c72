using System;

namespace IO.Swagger.Client {
    /// <summary>
    /// API Exception: the HTTP status and the raw body of the reply that failed.
    /// </summary>
    public class ApiException : Exception {
        /// <summary>
        /// Gets or sets the error code (HTTP status code); 0 when no reply arrived.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error content (the body of the HTTP response).
        /// </summary>
        public object ErrorContent { get; private set; }

        public ApiException() {}

        public ApiException(int errorCode, string message) : base(message) {
            this.ErrorCode = errorCode;
        }

        public ApiException(int errorCode, string message, object errorContent = null) : base(message) {
            this.ErrorCode = errorCode;
            this.ErrorContent = errorContent;
        }
    }
}
