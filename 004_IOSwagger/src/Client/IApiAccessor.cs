using System;

namespace IO.Swagger.Client {
    /// <summary>
    /// Represents configuration aspects required to interact with the API endpoints.
    /// </summary>
    public interface IApiAccessor {
        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        Configuration Configuration {get;set;}

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        String GetBasePath();

        /// <summary>
        /// Gets or sets the ExceptionFactory used to convert API errors into local exceptions.
        /// </summary>
        /// <value>An instance of the ExceptionFactory</value>
        ExceptionFactory ExceptionFactory { get; set; }
    }
}
