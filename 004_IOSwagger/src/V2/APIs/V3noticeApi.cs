/*
 * Wraps two blocking GET endpoints keyed by a user index: /v3/notice/newcount/{user_idx} and
 * /v3/notice/popup/{user_idx}. Each public method calls its WithHttpInfo counterpart, which builds
 * headers from the shared Configuration and adds Accept and, when an API key is set,
 * Authorization. That counterpart sends the request through Configuration.ApiClient and lets
 * ExceptionFactory turn the response into an exception; otherwise it deserializes the body into
 * the result model. setConfig, run by both constructors, picks the Configuration and installs the
 * default exception factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    /// <summary>
    /// Notices (V3).
    /// </summary>
    public class V3noticeApi : IV3noticeApi, IO.Swagger.Client.IApiAccessor
    {
        public class isAsyncModeRunble<T>{
            public bool isDone = false;
            public bool isRun = true;
            public IO.Swagger.Client.ApiException error {get; set;}
            public T response {get; set;}
        }
        /// <summary>
        /// Returns null for every response until setConfig installs
        /// Configuration.DefaultExceptionFactory.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// setConfig(null) selects Configuration.Default, and the base path is then written into
        /// that object.
        /// </summary>
        public V3noticeApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        public V3noticeApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        /// <summary>
        /// A null argument falls back to Configuration.Default. ExceptionFactory is reset each
        /// time, so assign any custom factory afterwards.
        /// </summary>
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            if(configuration == null)
                Configuration = IO.Swagger.Client.Configuration.Default;
            else
                Configuration = configuration;
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       public String GetBasePath()
       {
           // Taken from the REST client of the current configuration, so it changes when a new
           // ApiClient is assigned there.
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      public IO.Swagger.Client.ExceptionFactory ExceptionFactory
      {
          get
          {
              // Reading throws if several handlers were combined, since invoking a multicast
              // delegate returns only the last handler's result.
              if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
              {
                  throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
              }
              return _exceptionFactory;
          }
          set { _exceptionFactory = value; }
      }

#region Instance Headers
        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            // Returns a copy; changing it does not alter Configuration.DefaultHeader.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// The new-item counts (V3).
        /// </summary>
        public ResNewCountV3 GetNewCount (int userIdx)
        {
             // Propagates any exception from ExceptionFactory and returns only the deserialized
             // body.
             ApiResponse<ResNewCountV3> localVarResponse = GetNewCountWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        public ApiResponse< ResNewCountV3 > GetNewCountWithHttpInfo (int userIdx)
        {
            // -1 counts as a missing userIdx and is rejected with ApiException 400 before any
            // request is built.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3noticeApi->GetNewCount");

            var localVarPath = "/v3/notice/newcount/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Starts from a copy of the default headers. Add throws if they already hold Accept,
            // while Authorization is set by indexer and overwrites.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Supplies the value for the {user_idx} placeholder in localVarPath.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Blocks until the response arrives.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // The factory sees the response before deserialization, so a response it maps to an
            // exception throws here instead of returning data.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetNewCount", localVarResponse);
                if (exception != null) throw exception;
            }

            // The status code is the numeric HTTP status, for example 200. ToDictionary throws if
            // a header name repeats.
            return new ApiResponse<ResNewCountV3>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResNewCountV3) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResNewCountV3)));
        }

        /// <summary>
        /// The notices to pop up (V3).
        /// </summary>
        public ResNoticeV3 GetNoticePopup (int userIdx)
        {
             // Propagates any exception from ExceptionFactory and returns only the body.
             ApiResponse<ResNoticeV3> localVarResponse = GetNoticePopupWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        public ApiResponse< ResNoticeV3 > GetNoticePopupWithHttpInfo (int userIdx)
        {
            // Same -1 rule as GetNewCountWithHttpInfo: rejected with ApiException 400 before any
            // request.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3noticeApi->GetNoticePopup");

            var localVarPath = "/v3/notice/popup/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Same request shape as GetNewCountWithHttpInfo; only the path and the result type
            // differ.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Checked before deserialization, so an error response throws rather than producing a
            // ResNoticeV3.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetNoticePopup", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResNoticeV3>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResNoticeV3) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResNoticeV3)));
        }
    }
}
