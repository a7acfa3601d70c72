/*
 * Reads and updates tutorial data for a user index through the /v3/tutorial REST endpoints, using
 * RestSharp through the ApiClient held by a Configuration. Each of the two operations has four
 * entry points: a blocking call that returns only the model, a blocking call that also returns
 * status and headers, a call that starts the request and reports the raw response to a callback,
 * and an iterator that polls that request one step at a time. Every request is built the same way:
 * a path template with path parameters, then a copy of the configured default headers plus Accept
 * and Authorization. The ExceptionFactory installed by setConfig decides whether a response is an
 * error, and both constructors run setConfig before any call can be made. In the iterator style,
 * an isAsyncModeRunble instance carries the outcome from the RestSharp callback to the polling
 * loop.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RestSharp;
using IO.Swagger.Client; 
using IO.Swagger.V2.Models;
using UnityEngine;
using Object = System.Object;
using Newtonsoft.Json;

namespace IO.Swagger.V2.APIs {
    
    public class V3tutorialApi : IV3tutorialApi, IApiAccessor
    {
        /// <summary>
        /// This placeholder always answers null, meaning no error, but it holds only until the
        /// constructor's setConfig replaces it with the Configuration's DefaultExceptionFactory.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        
        /// <summary>
        /// Calls setConfig(null), so this constructor always works on Configuration.Default and
        /// then points that object's BasePath at the given URL.
        /// </summary>
        public V3tutorialApi(String basePath)
        {
            // This must come before the next line, because setConfig is what gives the
            // Configuration property a value.
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        
        
        /// <summary>
        /// With no argument this uses Configuration.Default, as the path-based constructor does.
        /// </summary>
        public V3tutorialApi(Configuration configuration = null)
        {
            this.setConfig(configuration);
        }

        /// <summary>
        /// Chooses the Configuration and resets ExceptionFactory from it, so calling it again
        /// discards any factory a caller had assigned.
        /// </summary>
        public void setConfig(Configuration configuration = null){
            if (configuration == null)
                Configuration = Configuration.Default;
            else
                Configuration = configuration;

            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Reads the URL from the RestSharp client inside the ApiClient rather than from
        /// Configuration.BasePath.
        /// </summary>
        public String GetBasePath() {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }
        
        
        /// <summary>
        /// Has no effect at all, as the attribute says; callers have to replace
        /// Configuration.ApiClient to change the target address.
        /// </summary>
        [Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(String basePath) {
            // do nothing
        }
        
        public Configuration Configuration {get; set;}
        
        /// <summary>
        /// Every request method reads this before turning a response into data, so assigning null
        /// turns off error detection for all of them.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                // A combined delegate would run several factories but give back only one result,
                // so the getter refuses to return one with more than one target.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader() {
            return new Dictionary<String, String>(this.Configuration.DefaultHeader);
        }

        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value) {
            // Changes Configuration, so the new header also reaches every other API object that
            // shares this Configuration.
            this.Configuration.AddDefaultHeader(key, value);
        }
        
        /// <summary>
        /// Shared state between the RestSharp completion callback and the polling iterator: the
        /// callback writes response or error and then sets isDone, and the iterator clears isRun to
        /// stop its own loop.
        /// </summary>
        public class isAsyncModeRunble<T>
        {
            /// <summary>
            /// Becomes true only when the callback has a final result, whether that result is an
            /// error or a response.
            /// </summary>
            public bool isDone = false;
            public bool isRun = true;

            public T response { get; set; }
            public ApiException error { get; set; }
        }
        

        
        /// <summary>
        /// 튜토리얼 정보을 가져옵니다.(V3)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <returns>ResTutorialV3</returns>
        public ResTutorialV3 LoadTutorial (int userIdx)
                {
             // Returns only Data, so the status code and headers from the WithHttpInfo call are
             // dropped; any exception from that call passes straight to the caller.
             ApiResponse<ResTutorialV3> localVarResponse = LoadTutorialWithHttpInfo(userIdx);
        return localVarResponse.Data; 
                  
        }

        /// <summary>
        /// 튜토리얼 정보을 가져옵니다.(V3)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <returns>ResTutorialV3</returns>
        public IEnumerator<ResTutorialV3> LoadTutorialAsync (int userIdx, onCompleted<ResTutorialV3> callback = null, onError error = null)
                {

            // An iterator body does not run until the first MoveNext, so the HTTP request below
            // starts only when the caller first advances the enumerator, for example through
            // Unity's StartCoroutine.
            isAsyncModeRunble<IRestResponse> apiRunble = new isAsyncModeRunble<IRestResponse>();

            // The lambda writes into apiRunble, and the loop below reads from it on later steps.
            RestRequestAsyncHandle request = LoadTutorialWithHttpInfoAsync(userIdx, (res, handle) => {
                Exception apiException;

                // The factory is asked first; a non-null exception makes the call finish as an
                // error and clears any response.
                if ( ExceptionFactory != null && (apiException = ExceptionFactory("LoadTutorial", res)) != null)
                {
                    apiRunble.isDone = true;
                    // The cast assumes the factory produces an ApiException.
                    apiRunble.error = (ApiException) apiException;
                    apiRunble.response = null;
                }
                else
                {
                    // Only the Completed and None transport states record a response and set
                    // isDone.
                    if (res.ResponseStatus == ResponseStatus.Completed
                        || res.ResponseStatus == ResponseStatus.None)
                    {
                        apiRunble.error = null;
                        apiRunble.response = res;
                        apiRunble.isDone = true;
                    }
                }
            });

            // Each pass either handles a finished call or yields null to wait for a later step.
            while( apiRunble.isRun )
            {
                if( apiRunble.isDone ) 
                {
                    Console.WriteLine("Done.");
                    // The response has already arrived at this point, so the abort only releases
                    // the handle; isRun is then cleared so this pass is the last one.
                    request.Abort();
                    apiRunble.isRun = false;

                    if(apiRunble.error != null)
                    {
                        // The error callback is invoked without a null check, so callers that can
                        // fail should pass one.
                        error(apiRunble.error);
                        yield break;
                    }

                    if( apiRunble.response != null)
                    {
                        ResTutorialV3 data = null;
                        ApiResponse<ResTutorialV3> response = null;

                        try
                        {
                            // Deserialization and header copying run inside the try, so a
                            // malformed body or duplicate header names end up in the catch.
                            data = (ResTutorialV3)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResTutorialV3));
                            int status = (int) apiRunble.response.StatusCode;

                            response = new ApiResponse<ResTutorialV3>(status,
                                apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                                    data);
                        }
                        catch (Exception ex)
                        {
                            // Reports a client-side failure with code 0, and break leaves the
                            // loop, so the enumerator ends without yielding data.
                            error(new ApiException(0, ex.Message));
                            break;
                        }

                        // The data becomes Current first; the code after this yield runs only if
                        // the caller advances the enumerator once more.
                        yield return response.Data;

                        if(callback != null)
                        {
                            // Runs after the yield above, so the callback fires on the step after
                            // the data was yielded and never fires if the caller stops advancing
                            // at that point.
                            callback(response.Data);
                        }

                    }
                    else
                    {
                        // Reached when isDone is set but neither an error nor a response was
                        // stored; it is reported with code 0.
                        error( new ApiException(0, "does not have any response"));
                        yield break;
                    }
                }

                // While isDone is false, one null is yielded per step, so a coroutine checks once
                // per frame.
                yield return null;
            }

        }

                
        /// <summary>
        /// 튜토리얼 정보을 가져옵니다.(V3) 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <returns>RestRequestAsyncHandle</returns>
        public RestRequestAsyncHandle LoadTutorialWithHttpInfoAsync (int userIdx, Action<IRestResponse, RestRequestAsyncHandle> callback = null)
                {
            
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3tutorialApi->LoadTutorial");
            
    
            // userIdx uses -1 to mean not set, so any other value passes, including 0; the key
            // user_idx below matches the {user_idx} placeholder.
            var localVarPath = "/v3/tutorial/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A fresh copy of the default headers, so the Accept and Authorization entries added
            // here stay with this one request.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                    "application/json"                };
            // A Content-Type is chosen even though this GET has no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "application/json"                };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Dictionary.Add throws if the default headers already contain an "Accept" key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The parameter goes through ApiClient.ParameterToString before it is placed in the
            // path.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            // authentication (friendlyGame_auth) required
                // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");

            
            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
                }
                
        /// <summary>
        /// 튜토리얼 정보을 가져옵니다.(V3) 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <returns>ApiResponse of ResTutorialV3</returns>
        public ApiResponse< ResTutorialV3 > LoadTutorialWithHttpInfo (int userIdx)
                {
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3tutorialApi->LoadTutorial");
            
    
            // Builds the same request as LoadTutorialWithHttpInfoAsync but sends it with the
            // blocking CallApi.
            var localVarPath = "/v3/tutorial/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // This is a copy, so the Authorization entry written below through the indexer
            // replaces any default one only for this request.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                    "application/json"                };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "application/json"                };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            // authentication (friendlyGame_auth) required
                // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");

            
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status code is read before the factory runs, but it is used only in the result
            // built below.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees the raw response before any deserialization, so an error
                // response throws here instead of being parsed as ResTutorialV3.
                Exception exception = ExceptionFactory("LoadTutorial", localVarResponse);
                if (exception != null) throw exception;
            }

            // ToDictionary throws on duplicate header names, and the body is converted by
            // ApiClient.Deserialize into ResTutorialV3.
            return new ApiResponse<ResTutorialV3>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResTutorialV3) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResTutorialV3)));
        }
        /// <summary>
        /// 유저의 현재 튜토리얼 단계(값)으로 변경합니다.(V3)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <param name="value">튜토리얼 단계</param>
        /// <returns>ResTutorialV3</returns>
        public ResTutorialV3 SaveTutorial (int userIdx, int value)
                {
             // Same as LoadTutorial, but it sends value as the tutorial step, so status and
             // headers are dropped here as well.
             ApiResponse<ResTutorialV3> localVarResponse = SaveTutorialWithHttpInfo(userIdx, value);
        return localVarResponse.Data; 
                  
        }

        /// <summary>
        /// 유저의 현재 튜토리얼 단계(값)으로 변경합니다.(V3)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <param name="value">튜토리얼 단계</param>
        /// <returns>ResTutorialV3</returns>
        public IEnumerator<ResTutorialV3> SaveTutorialAsync (int userIdx, int value, onCompleted<ResTutorialV3> callback = null, onError error = null)
                {

            // Works like LoadTutorialAsync, with the same holder and the same step order, but
            // sends the PUT built by SaveTutorialWithHttpInfoAsync.
            isAsyncModeRunble<IRestResponse> apiRunble = new isAsyncModeRunble<IRestResponse>();

            RestRequestAsyncHandle request = SaveTutorialWithHttpInfoAsync(userIdx, value, (res, handle) => {
                Exception apiException;

                // Under the name SaveTutorial, the factory decides whether the PUT response is a
                // failure before any data is stored.
                if ( ExceptionFactory != null && (apiException = ExceptionFactory("SaveTutorial", res)) != null)
                {
                    apiRunble.isDone = true;
                    apiRunble.error = (ApiException) apiException;
                    apiRunble.response = null;
                }
                else
                {
                    // As with loading, only the Completed or None state counts as a finished
                    // response.
                    if (res.ResponseStatus == ResponseStatus.Completed
                        || res.ResponseStatus == ResponseStatus.None)
                    {
                        apiRunble.error = null;
                        apiRunble.response = res;
                        apiRunble.isDone = true;
                    }
                }
            });

            while( apiRunble.isRun )
            {
                if( apiRunble.isDone ) 
                {
                    Console.WriteLine("Done.");
                    // This is the last pass: the handle is aborted and isRun is cleared before the
                    // result is delivered.
                    request.Abort();
                    apiRunble.isRun = false;

                    if(apiRunble.error != null)
                    {
                        error(apiRunble.error);
                        yield break;
                    }

                    if( apiRunble.response != null)
                    {
                        ResTutorialV3 data = null;
                        ApiResponse<ResTutorialV3> response = null;

                        try
                        {
                            // A failure here, or while copying headers, is caught, reported with
                            // code 0, and ends the enumeration through break.
                            data = (ResTutorialV3)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResTutorialV3));
                            int status = (int) apiRunble.response.StatusCode;

                            response = new ApiResponse<ResTutorialV3>(status,
                                apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                                    data);
                        }
                        catch (Exception ex)
                        {
                            error(new ApiException(0, ex.Message));
                            break;
                        }

                        // Yields the parsed model that comes back from the PUT, and callback gets
                        // the same object on the next step.
                        yield return response.Data;

                        if(callback != null)
                        {
                            callback(response.Data);
                        }

                    }
                    else
                    {
                        // Taken when the call finished with no error and no response stored.
                        error( new ApiException(0, "does not have any response"));
                        yield break;
                    }
                }

                // Keeps the caller polling until the callback sets isDone.
                yield return null;
            }

        }

                
        /// <summary>
        /// 유저의 현재 튜토리얼 단계(값)으로 변경합니다.(V3) 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <param name="value">튜토리얼 단계</param>
        /// <returns>RestRequestAsyncHandle</returns>
        public RestRequestAsyncHandle SaveTutorialWithHttpInfoAsync (int userIdx, int value, Action<IRestResponse, RestRequestAsyncHandle> callback = null)
                {
            
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3tutorialApi->SaveTutorial");
            
            // verify the required parameter 'value' is set
            if (value == -1)
                throw new ApiException(400, "Missing required parameter 'value' when calling V3tutorialApi->SaveTutorial");
    
            // Both values are placed in the path; for example, userIdx 42 and value 3 fill the
            // template as /v3/tutorial/3/to/42. A value of -1 is refused above, and step 0 is
            // allowed.
            var localVarPath = "/v3/tutorial/{value}/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A copy of the default headers, so entries added for this request do not change the
            // Configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
			// The PUT has no body, because the step is sent only in the path.
			Object localVarPostBody = null; 

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                    "application/json"                };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "application/json"                };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The keys user_idx and value must match the placeholder names in localVarPath
            // exactly.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            if (value != -1) localVarPathParams.Add("value", Configuration.ApiClient.ParameterToString(value)); // path parameter
            // authentication (friendlyGame_auth) required
                // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
       
            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
                }
                
        /// <summary>
        /// 유저의 현재 튜토리얼 단계(값)으로 변경합니다.(V3) 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx">유저 IDX</param>
        /// <param name="value">튜토리얼 단계</param>
        /// <returns>ApiResponse of ResTutorialV3</returns>
        public ApiResponse< ResTutorialV3 > SaveTutorialWithHttpInfo (int userIdx, int value)
                {
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3tutorialApi->SaveTutorial");
            
            // verify the required parameter 'value' is set
            if (value == -1)
                throw new ApiException(400, "Missing required parameter 'value' when calling V3tutorialApi->SaveTutorial");
    
            // The same template and parameters as the async version, sent with the blocking
            // CallApi.
            var localVarPath = "/v3/tutorial/{value}/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
			Object localVarPostBody = null; 

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                    "application/json"                };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "application/json"                };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The guards cannot skip a parameter here, since -1 was already rejected above.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            if (value != -1) localVarPathParams.Add("value", Configuration.ApiClient.ParameterToString(value)); // path parameter
            // authentication (friendlyGame_auth) required
                // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");

            
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The HTTP status is kept so it can be returned in ApiResponse together with the
            // headers.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The operation name passed to the factory is SaveTutorial, so its error messages
                // name this call.
                Exception exception = ExceptionFactory("SaveTutorial", localVarResponse);
                if (exception != null) throw exception;
            }

            // Returns status, headers and the deserialized ResTutorialV3 from the PUT;
            // LoadTutorialWithHttpInfo uses the same conversion, so both operations give the same
            // result shape.
            return new ApiResponse<ResTutorialV3>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResTutorialV3) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResTutorialV3)));
        }
    }
}
