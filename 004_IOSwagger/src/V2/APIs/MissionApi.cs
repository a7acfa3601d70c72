/*
 * Claims the reward of a finished mission for a user with an HTTP PUT to
 * /mission/{idx}/reward/to/{user_idx}, either synchronously or through a polled enumerator. The
 * two ints are path parameters, and -1 marks either one as missing, which throws a 400
 * ApiException before any request is sent. GetRewardOfMission goes through
 * GetRewardOfMissionWithHttpInfo, which sends the request, runs ExceptionFactory and deserializes
 * a ResMission. GetRewardOfMissionAsync starts GetRewardOfMissionWithHttpInfoAsync and polls an
 * isAsyncModeRunble filled by the RestSharp callback; both constructors set Configuration through
 * setConfig.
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
    /// Mission rewards.
    /// </summary>
    public class MissionApi : IMissionApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Shared between the completion callback, which stores the outcome, and the polling
        /// enumerator, which reads it and stops the loop.
        /// </summary>
        public class isAsyncModeRunble<T>{
            /// <summary>
            /// Set by the callback once an outcome is recorded; the enumerator acts only after
            /// seeing it true.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Cleared by the enumerator after it handles the outcome, which ends the while loop.
            /// </summary>
            public bool isRun = true;
            public IO.Swagger.Client.ApiException error {get; set;}
            public T response {get; set;}
        }
        /// <summary>
        /// Replaced in setConfig; until then it reports no exception for any response.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// setConfig must come first; otherwise Configuration would be null when BasePath is
        /// written.
        /// </summary>
        public MissionApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        public MissionApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            // Without an explicit configuration, Configuration.Default is used.
            if(configuration == null)
                Configuration = IO.Swagger.Client.Configuration.Default;
            else
                Configuration = configuration;
            // Overwrites the factory on every setConfig call, whichever configuration was passed.
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       public String GetBasePath()
       {
           // Taken from the RestSharp client inside ApiClient, not from a field of this class.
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
              // Rejects a delegate with several targets on each read, so assigning a combined
              // factory makes every later API call throw here.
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
            // A new dictionary is built from the configured headers, so the caller cannot change
            // them through it.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// Takes the reward of a finished mission.
        /// </summary>
        public ResMission GetRewardOfMission (int idx, int userIdx)
        {
             // Exceptions from validation, the request or ExceptionFactory propagate; only Data is
             // returned.
             ApiResponse<ResMission> localVarResponse = GetRewardOfMissionWithHttpInfo(idx, userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Works as a coroutine: it yields null while waiting, then one ResMission once the
        /// response is deserialized. Failures go to error and end the enumeration without throwing,
        /// and callback fires on the MoveNext that follows the yielded result.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResMission> GetRewardOfMissionAsync(int idx, int userIdx, IO.Swagger.Client.onCompleted<ResMission> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The lambda runs when RestSharp completes and only records what happened; no user
            // delegate is called from it.
            RestSharp.RestRequestAsyncHandle request = GetRewardOfMissionWithHttpInfoAsync(idx, userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // An exception from the factory is stored with no response, and the loop
                    // reports it through error.
                    if ((exception = ExceptionFactory("GetRewardOfMission", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // The outcome is stored only for a Completed or None status; response is assigned
                // before isDone.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // Keeps yielding until isDone is observed, then handles the outcome once and clears
            // isRun.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    // The request has already finished, and the response object is kept in
                    // apiRunble for use below.
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResMission data = null;
                        IO.Swagger.Client.ApiResponse<ResMission> localVarResponse = null;
                        try
                        {
                            // If deserializing or converting the headers throws, the error is sent
                            // as an ApiException with code 0 carrying the original message.
                            data = (ResMission) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResMission));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResMission>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // Exits the loop, so the enumeration finishes with no ResMission.
                            break;
                        }
                        // The caller gets the value first; callback runs only if the enumerator is
                        // advanced again.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Covers a finished state that has no error and no response, reported with
                        // code 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Hands control back to the caller between polls.
                yield return null;
            }
        }
        public RestSharp.RestRequestAsyncHandle GetRewardOfMissionWithHttpInfoAsync (int idx, int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // -1 is the missing marker for both ids; any other value, including zero or another
            // negative number, passes and is put into the path.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling MissionApi->GetRewardOfMission");
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling MissionApi->GetRewardOfMission");

            // The braces are placeholders that the path parameters added below are keyed to.
            var localVarPath = "/mission/{idx}/reward/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A per-request copy of the default headers, so Accept and Authorization added here do
            // not leak into Configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            // This endpoint sends no body; both ids travel in the path, so the post body stays
            // null.
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // The ApiClient picks from these candidates, and the result is handed to CallApiAsync.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Dictionary.Add throws if an Accept entry already came from the default headers.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Keys match the {idx} and {user_idx} placeholders; with idx 3 and userIdx 12 the map
            // holds idx and user_idx mapped to the string forms of 3 and 12.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Uses the indexer, so a configured key replaces any Authorization value copied
                // from the default headers.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Non-blocking: the handle is returned immediately, and callback later receives the
            // response with that handle.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Same validation and request building as GetRewardOfMissionWithHttpInfoAsync, but it
        /// sends the request and waits on the calling thread.
        /// </summary>
        public ApiResponse< ResMission > GetRewardOfMissionWithHttpInfo (int idx, int userIdx)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling MissionApi->GetRewardOfMission");
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling MissionApi->GetRewardOfMission");

            var localVarPath = "/mission/{idx}/reward/to/{user_idx}";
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

            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // CallApi blocks until the response arrives.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // A non-null exception from the factory is thrown before the body is deserialized.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetRewardOfMission", localVarResponse);
                if (exception != null) throw exception;
            }

            // Builds the result from the status code, a header dictionary that throws on duplicate
            // header names, and the deserialized ResMission.
            return new ApiResponse<ResMission>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResMission) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResMission)));
        }
    }
}
