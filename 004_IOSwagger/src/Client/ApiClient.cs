using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;

namespace IO.Swagger.Client {
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend.
    /// </summary>
    public class ApiClient {
        private JsonSerializerSettings serializerSettings = new JsonSerializerSettings {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        public ApiClient(String basePath = "http://localhost") {
            if (String.IsNullOrEmpty(basePath))
                throw new ArgumentException("basePath cannot be empty");
            RestClient = new RestClient(basePath);
        }

        /// <summary>
        /// Gets or sets the RestClient; its BaseUrl is the base path of every call.
        /// </summary>
        public RestClient RestClient { get; set; }

        // Creates and sets up a RestRequest prior to a call.
        private RestRequest PrepareRequest(String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams, Dictionary<String, FileParameter> fileParams,
            Dictionary<String, String> pathParams, String contentType) {
            var request = new RestRequest(path, method);

            foreach (var param in pathParams)
                request.AddParameter(param.Key, param.Value, ParameterType.UrlSegment);
            foreach (var param in headerParams)
                request.AddHeader(param.Key, param.Value);
            foreach (var param in queryParams)
                request.AddQueryParameter(param.Key, param.Value);
            foreach (var param in formParams)
                request.AddParameter(param.Key, param.Value);
            foreach (var param in fileParams)
                request.Files.Add(param.Value);

            if (postBody != null) {
                if (postBody.GetType() == typeof(String))
                    request.AddParameter(contentType ?? "application/json", postBody, ParameterType.RequestBody);
                else if (postBody.GetType() == typeof(byte[]))
                    request.AddParameter(contentType, postBody, ParameterType.RequestBody);
            }
            return request;
        }

        /// <summary>
        /// Makes the HTTP request (Sync).
        /// </summary>
        public Object CallApi(String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams, Dictionary<String, FileParameter> fileParams,
            Dictionary<String, String> pathParams, String contentType) {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return (Object) RestClient.Execute(request);
        }

        /// <summary>
        /// Makes the HTTP request; the callback runs on a worker thread when the reply (or the failure) arrives.
        /// </summary>
        public RestRequestAsyncHandle CallApiAsync(String path, RestSharp.Method method, List<KeyValuePair<String, String>> queryParams, Object postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams, Dictionary<String, FileParameter> fileParams,
            Dictionary<String, String> pathParams, String contentType, Action<IRestResponse, RestRequestAsyncHandle> callback) {
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType);
            return RestClient.ExecuteAsync(request, callback ?? ((response, handle) => { }));
        }

        /// <summary>
        /// If parameter is DateTime, output in a formatted string; a collection is joined by commas; else plain ToString.
        /// </summary>
        public string ParameterToString(object obj) {
            if (obj is DateTime)
                return ((DateTime) obj).ToString("o", CultureInfo.InvariantCulture);
            if (obj is IList)
                return String.Join(",", ((IList) obj).Cast<object>().Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)));
            return Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        public object Deserialize(IRestResponse response, Type type) {
            if (type == typeof(byte[]))
                return response.RawBytes;
            if (type == typeof(String) || type.Name.StartsWith("System.Nullable"))
                return Convert.ChangeType(response.Content, type);
            try {
                return JsonConvert.DeserializeObject(response.Content, type, serializerSettings);
            }
            catch (Exception e) {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Serialize an input (model) into JSON string.
        /// </summary>
        public String Serialize(object obj) {
            try {
                return obj != null ? JsonConvert.SerializeObject(obj) : null;
            }
            catch (Exception e) {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Select the Content-Type header's value from the given content-type array:
        /// JSON when the array holds it, else the first one.
        /// </summary>
        public String SelectHeaderContentType(String[] contentTypes) {
            if (contentTypes.Length == 0)
                return null;
            if (contentTypes.Contains("application/json", StringComparer.OrdinalIgnoreCase))
                return "application/json";
            return contentTypes[0];
        }

        /// <summary>
        /// Select the Accept header's value from the given accepts array: JSON when the array holds it, else all of them.
        /// </summary>
        public String SelectHeaderAccept(String[] accepts) {
            if (accepts.Length == 0)
                return null;
            if (accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase))
                return "application/json";
            return String.Join(",", accepts);
        }
    }
}
