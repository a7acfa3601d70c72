using System;
using System.Collections.Generic;
using RestSharp;

namespace IO.Swagger.Client {
	/// <summary>
	/// Exception factory delegate.
	/// </summary>
	public delegate Exception ExceptionFactory(String methodName, IRestResponse response);

}

namespace IO.Swagger.Client {
    /// <summary>
    /// Represents a set of configuration settings: the API client, the default headers and the API keys.
    /// </summary>
    public class Configuration {
        /// <summary>
        /// The configuration every API class falls back to when it is given none.
        /// </summary>
        public static Configuration Default = new Configuration();

        /// <summary>
        /// Turns a response with an error status (or no status at all) into an ApiException holding the raw body.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) => {
            int status = (int) response.StatusCode;
            if (status >= 400) return new ApiException(status, String.Format("Error calling {0}: {1}", methodName, response.Content), response.Content);
            if (status == 0) return new ApiException(status, String.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            return null;
        };

        public Configuration(ApiClient apiClient = null) {
            ApiClient = apiClient ?? new ApiClient("http://localhost");
            DefaultHeader = new Dictionary<String, String>();
            ApiKey = new Dictionary<String, String>();
            ApiKeyPrefix = new Dictionary<String, String>();
        }

        public ApiClient ApiClient { get; set; }

        /// <summary>
        /// The base path is the RestClient's base URL, so changing it here moves every API sharing this configuration.
        /// </summary>
        public String BasePath {
            get { return ApiClient.RestClient.BaseUrl.ToString(); }
            set { ApiClient.RestClient.BaseUrl = new Uri(value); }
        }

        public IDictionary<String, String> DefaultHeader { get; set; }

        public IDictionary<String, String> ApiKey { get; set; }

        public IDictionary<String, String> ApiKeyPrefix { get; set; }

        public void AddDefaultHeader(string key, string value) {
            DefaultHeader[key] = value;
        }

        public void AddApiKey(string key, string value) {
            ApiKey[key] = value;
        }

        /// <summary>
        /// The API key with its prefix ("Bearer abc") when a prefix is set, the bare key otherwise, null when there is no key.
        /// </summary>
        public string GetApiKeyWithPrefix(string apiKeyIdentifier) {
            string apiKeyValue;
            if (!ApiKey.TryGetValue(apiKeyIdentifier, out apiKeyValue)) return null;
            string apiKeyPrefix;
            if (ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out apiKeyPrefix)) return apiKeyPrefix + " " + apiKeyValue;
            return apiKeyValue;
        }
    }
}
