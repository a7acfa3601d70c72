/*
 * Client for nine building endpoints covering unlocking, reading, levelling up and item
 * production; results are deserialized into ResBuilding, ResBuildingUpdateInfo, ResProducedItem or
 * ResProducedItems. Each operation has four methods. A plain call returns only the body; a
 * WithHttpInfo call blocks on Configuration.ApiClient.CallApi and wraps status, headers and body.
 * A WithHttpInfoAsync call starts the request and returns its handle, and an Async enumerator
 * polls an isAsyncModeRunble object filled by the response callback. Requests carry only path
 * parameters, with -1 or null marking a missing value, and never a body; ExceptionFactory decides
 * which responses are errors.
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
    /// Buildings: unlocking, levelling up and producing items.
    /// </summary>
    public class BuildingApi : IBuildingApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// State shared between one request's response callback and the enumerator polling it. The
        /// callback, which may run on another thread, fills error or response and raises isDone;
        /// the enumerator reads them on each step and lowers isRun once it has acted. Each Async
        /// method creates its own instance, so concurrent calls do not share flags.
        /// </summary>
        public class isAsyncModeRunble<T>{
            /// <summary>
            /// Set by the callback when an outcome is recorded; until then each enumerator step
            /// yields null.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Cleared by the enumerator once it has handled the outcome, which ends the while loop
            /// on the next check.
            /// </summary>
            public bool isRun = true;
            /// <summary>
            /// Carries the ApiException produced by ExceptionFactory. When it is non-null, the
            /// enumerator reports it and stops without deserializing.
            /// </summary>
            public IO.Swagger.Client.ApiException error {get; set;}
            /// <summary>
            /// The raw response kept for deserialization; null when the factory reported an error.
            /// </summary>
            public T response {get; set;}
        }
        /// <summary>
        /// Starts as a factory that returns null for every response, so no response is treated as
        /// an error. Each constructor replaces it through setConfig with
        /// Configuration.DefaultExceptionFactory.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// Configures from Configuration.Default, then writes basePath into that object's BasePath.
        /// The change therefore lands on whatever instance Default returned, not on a copy made
        /// here.
        /// </summary>
        public BuildingApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        /// <summary>
        /// With no argument or null, setConfig falls back to Configuration.Default.
        /// </summary>
        public BuildingApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        /// <summary>
        /// Picks the configuration and then resets the exception factory, so both constructors end
        /// with the same factory whichever configuration was chosen.
        /// </summary>
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            if(configuration == null)
                Configuration = IO.Swagger.Client.Configuration.Default;
            else
                Configuration = configuration;
            // Resetting here replaces any factory assigned earlier through the ExceptionFactory
            // property, including on a later call to setConfig.
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       /// <summary>
       /// Reads from the RestClient inside Configuration.ApiClient rather than from
       /// Configuration.BasePath; a null BaseUrl makes the ToString call throw.
       /// </summary>
       public String GetBasePath()
       {
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       /// <summary>
       /// Ignores its argument; the host is changed through Configuration.ApiClient, as the
       /// attribute's message states.
       /// </summary>
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      /// <summary>
      /// Every request path reads this getter before using the factory. A combined multicast
      /// delegate makes the getter throw InvalidOperationException at request time, while assigning
      /// one through the setter passes without a check.
      /// </summary>
      public IO.Swagger.Client.ExceptionFactory ExceptionFactory
      {
          get
          {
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
            // Returns a new dictionary filled from Configuration.DefaultHeader, so edits to the
            // result do not reach the headers sent with later requests.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Adds straight to Configuration.DefaultHeader, which each request copies when it
            // builds its header set.
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// Finishes an item's production at once.
        /// </summary>
        public ResProducedItem FinishItemProducing (int idx, string code)
        {
             // Delegates to FinishItemProducingWithHttpInfo and keeps only the deserialized body,
             // dropping status code and headers. ApiException for idx -1 or null code, and any
             // exception from ExceptionFactory, propagate to the caller.
             ApiResponse<ResProducedItem> localVarResponse = FinishItemProducingWithHttpInfo(idx, code);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Nothing below runs until the first MoveNext, so the request is sent, and the idx -1 or
        /// null code check throws out of MoveNext, only then. The caller then steps the enumerator
        /// and receives null while waiting and one ResProducedItem on success; onCompleted runs on
        /// the step after that. Failures go to onError instead, and the sequence ends without a
        /// value.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItem> FinishItemProducingAsync(int idx, string code, IO.Swagger.Client.onCompleted<ResProducedItem> callback = null, IO.Swagger.Client.onError error = null)
        {
            // One flag object per call, captured by the lambda below and read by the loop.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The lambda is the response callback handed to ApiClient.CallApiAsync. It only
            // records the outcome and never deserializes, leaving that to the enumerator.
            RestSharp.RestRequestAsyncHandle request = FinishItemProducingWithHttpInfoAsync(idx, code, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory receives the operation name and the raw response. A non-null
                    // result must be an ApiException, since the cast below throws
                    // InvalidCastException for any other type.
                    if ((exception = ExceptionFactory("FinishItemProducing", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        // Returning here skips the status check, so a factory error is final even
                        // when the transport completed.
                        return;
                    }
                }
                // Only Completed or None count as a result. For any other ResponseStatus with no
                // factory error, nothing is recorded and the enumerator keeps yielding null.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // Each pass either yields null while isDone is false or handles the outcome. isRun is
            // cleared inside, so the outcome is handled at most once.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    // Once the call is done, a line is written to the console and the handle is
                    // aborted before the outcome is handled; the response stays referenced by
                    // apiRunble for the steps below.
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        // onError is optional; without it the failure is silent and the sequence
                        // simply ends.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItem data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItem> localVarResponse = null;
                        try
                        {
                            // Deserialization happens here, on the thread that steps the
                            // enumerator, not inside the response callback.
                            data = (ResProducedItem) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItem));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            // Header names become dictionary keys, so two headers with the same
                            // name make ToDictionary throw; the catch below reports that like a
                            // deserialization failure.
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItem>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Any failure while building the result becomes an ApiException with
                            // status code 0 and the original message. break leaves the while loop,
                            // so the sequence ends with no value and the success callback never
                            // runs.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The result is yielded first. The onCompleted callback runs only when the
                        // caller advances the enumerator again, after which isRun is false and the
                        // sequence ends.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Reached when isDone is set but neither error nor response is stored; it
                        // is reported with status code 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Yields null on each waiting step so the caller regains control between polls.
                yield return null;
            }
        }
        /// <summary>
        /// Validates the arguments, builds a PUT to /building/{idx}/item/{code}/finish with no
        /// body, and hands it to ApiClient.CallApiAsync together with the callback. It returns the
        /// request handle, and the response, including any error status, reaches only the callback.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle FinishItemProducingWithHttpInfoAsync (int idx, string code, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // -1 stands for a missing int, so idx -1 fails here with ApiException 400 before any
            // header work, while idx 0 passes. For code, null is the missing marker, and an empty
            // string passes.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->FinishItemProducing");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->FinishItemProducing");

            var localVarPath = "/building/{idx}/item/{code}/finish";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A fresh copy of the default headers for each request, so adding Accept and
            // Authorization below does not change Configuration.DefaultHeader.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient picks one of the two listed types, and the result is passed on as the
            // request content type even though no body is sent.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A null selection leaves Accept out. Dictionary.Add throws ArgumentException if the
            // copied defaults already hold a key spelled exactly Accept.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The keys match the {idx} and {code} placeholder names in localVarPath, and
            // ParameterToString produces the string used for each value.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The indexer, unlike Add, overwrites an Authorization entry copied from the
                // defaults. When GetApiKeyWithPrefix returns null or empty, the header stays as
                // the defaults had it.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // The request is a PUT, and the cast expects CallApiAsync to return a
            // RestRequestAsyncHandle.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Sends the same request as FinishItemProducingWithHttpInfoAsync, but with
        /// ApiClient.CallApi, blocking until the response is back. ExceptionFactory can then reject
        /// the response; otherwise status code, headers and the deserialized ResProducedItem are
        /// wrapped together.
        /// </summary>
        public ApiResponse< ResProducedItem > FinishItemProducingWithHttpInfo (int idx, string code)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->FinishItemProducing");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->FinishItemProducing");

            var localVarPath = "/building/{idx}/item/{code}/finish";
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
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // Captured before the factory check so it is available for the wrapper;
            // HttpStatusCode.OK, for example, becomes 200.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null exception from the factory is thrown as is, so unlike in the Async
                // form it need not be an ApiException.
                Exception exception = ExceptionFactory("FinishItemProducing", localVarResponse);
                if (exception != null) throw exception;
            }

            // Deserialize runs only when the factory has accepted the response; duplicate header
            // names make ToDictionary throw ArgumentException to the caller.
            return new ApiResponse<ResProducedItem>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItem) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItem)));
        }

        /// <summary>
        /// Finishes a level up at once.
        /// </summary>
        public ResProducedItem FinishLevelUpBuilding (int idx, string code)
        {
             // Returns only the Data of FinishLevelUpBuildingWithHttpInfo; validation and factory
             // exceptions propagate unchanged.
             ApiResponse<ResProducedItem> localVarResponse = FinishLevelUpBuildingWithHttpInfo(idx, code);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Runs lazily like FinishItemProducingAsync: idx and code are checked on the first step,
        /// later steps yield null until the callback reports, and then either the result or onError
        /// follows.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItem> FinishLevelUpBuildingAsync(int idx, string code, IO.Swagger.Client.onCompleted<ResProducedItem> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = FinishLevelUpBuildingWithHttpInfoAsync(idx, code, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees the name FinishLevelUpBuilding. A non-null result is cast
                    // to ApiException, so it has to be one.
                    if ((exception = ExceptionFactory("FinishLevelUpBuilding", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only a Completed or None transport status records the response; other statuses
                // with no factory error record nothing.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // Each finished call writes Done. to the console before its outcome is
                    // handled.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItem data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItem> localVarResponse = null;
                        try
                        {
                            // ResProducedItem is the same result type FinishItemProducing returns;
                            // deserialization errors go to the catch.
                            data = (ResProducedItem) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItem));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItem>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Failures become an ApiException with status 0 and the original
                            // message; break ends the sequence without a value.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // onCompleted fires on the step after the value is yielded, not alongside
                        // it.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Status 0 with a fixed message when isDone is set without either field.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Builds a PUT to /building/{idx}/levelup/{code}/finish and starts it asynchronously with
        /// no body. The path differs from the item finish path only in the levelup segment.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle FinishLevelUpBuildingWithHttpInfoAsync (int idx, string code, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // idx -1 and null code are rejected with ApiException 400 in that order, so a call
            // with both missing reports idx.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->FinishLevelUpBuilding");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->FinishLevelUpBuilding");

            var localVarPath = "/building/{idx}/levelup/{code}/finish";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copied for each call, so the Accept and Authorization additions stay local to this
            // request.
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
            // Add throws ArgumentException if the defaults already carry Accept; a null selection
            // skips the header.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Both keys fill placeholders of the same name in localVarPath; for example, idx 5
            // supplies {idx} through ParameterToString(5).
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Overwrites any default Authorization entry, and only when the configured key
                // with prefix is non-empty.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking counterpart: the same validation and request, sent with ApiClient.CallApi.
        /// </summary>
        public ApiResponse< ResProducedItem > FinishLevelUpBuildingWithHttpInfo (int idx, string code)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->FinishLevelUpBuilding");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->FinishLevelUpBuilding");

            var localVarPath = "/building/{idx}/levelup/{code}/finish";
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
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The status code is taken before the factory may throw, for use in the returned
            // wrapper.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Any non-null exception the factory returns for FinishLevelUpBuilding is thrown
                // here, before deserialization.
                Exception exception = ExceptionFactory("FinishLevelUpBuilding", localVarResponse);
                if (exception != null) throw exception;
            }

            // Headers become a name-to-string dictionary and the body a ResProducedItem; duplicate
            // header names throw ArgumentException.
            return new ApiResponse<ResProducedItem>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItem) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItem)));
        }

        /// <summary>
        /// One building and its work in progress.
        /// </summary>
        public ResBuildingUpdateInfo GetBuildingInfo (int idx)
        {
             // Returns only the Data of GetBuildingInfoWithHttpInfo; status and headers are
             // dropped.
             ApiResponse<ResBuildingUpdateInfo> localVarResponse = GetBuildingInfoWithHttpInfo(idx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// A lazy iterator like the others: the request starts and idx is checked on the first
        /// step, and the ResBuildingUpdateInfo arrives as the one non-null element.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResBuildingUpdateInfo> GetBuildingInfoAsync(int idx, IO.Swagger.Client.onCompleted<ResBuildingUpdateInfo> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetBuildingInfoWithHttpInfoAsync(idx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory name is GetBuildingInfo; a non-null factory result must be an
                    // ApiException for the cast.
                    if ((exception = ExceptionFactory("GetBuildingInfo", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // A status other than Completed or None, with no factory error, leaves apiRunble
                // unchanged, and the polling continues.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // The loop runs until isRun is lowered; each step either yields null or handles the
            // stored outcome.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        // An error ends the sequence after notifying onError if one was given;
                        // nothing is yielded.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResBuildingUpdateInfo data = null;
                        IO.Swagger.Client.ApiResponse<ResBuildingUpdateInfo> localVarResponse = null;
                        try
                        {
                            // The body is read as ResBuildingUpdateInfo, the type LevelUpBuilding
                            // also returns.
                            data = (ResBuildingUpdateInfo) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResBuildingUpdateInfo));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResBuildingUpdateInfo>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Any exception in deserializing or in the header conversion becomes
                            // ApiException 0 and stops the loop through break.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The caller receives the data here; onCompleted runs only if the caller
                        // advances once more.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Each step before the callback reports yields null, handing control back to the
                // caller.
                yield return null;
            }
        }
        /// <summary>
        /// A GET to /building/{idx} with idx as its only parameter and no body; it returns the
        /// handle from CallApiAsync.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetBuildingInfoWithHttpInfoAsync (int idx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // Only -1 counts as missing; idx 0 or a negative such as -2 is passed on to the
            // server.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetBuildingInfo");

            var localVarPath = "/building/{idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A fresh header dictionary seeded from the defaults, so per-request headers do not
            // leak into Configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // The content type chosen from the two listed goes to ApiClient even though this GET
            // sends no body.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The key idx matches the {idx} placeholder in localVarPath.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // When the configured key is non-empty, Authorization is set through the indexer,
                // replacing a copied default.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous form: the same request through ApiClient.CallApi, then the factory check,
        /// then wrapping.
        /// </summary>
        public ApiResponse< ResBuildingUpdateInfo > GetBuildingInfoWithHttpInfo (int idx)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetBuildingInfo");

            var localVarPath = "/building/{idx}";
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

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The HttpStatusCode is converted to its integer value; OK, for example, becomes 200.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Exceptions the factory returns for GetBuildingInfo are thrown as is, whatever
                // their type.
                Exception exception = ExceptionFactory("GetBuildingInfo", localVarResponse);
                if (exception != null) throw exception;
            }

            // The body is deserialized as ResBuildingUpdateInfo only once the factory has let the
            // response through.
            return new ApiResponse<ResBuildingUpdateInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResBuildingUpdateInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResBuildingUpdateInfo)));
        }

        /// <summary>
        /// Takes a produced item into the inventory.
        /// </summary>
        public ResProducedItem GetProducedItem (int idx, string code)
        {
             // Thin wrapper over GetProducedItemWithHttpInfo that returns just the body.
             ApiResponse<ResProducedItem> localVarResponse = GetProducedItemWithHttpInfo(idx, code);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Same polling protocol as the other Async methods: idx and code are validated on the
        /// first step, and GetProducedItem is the name the factory sees.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItem> GetProducedItemAsync(int idx, string code, IO.Swagger.Client.onCompleted<ResProducedItem> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetProducedItemWithHttpInfoAsync(idx, code, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // A non-null factory result is cast to ApiException, ending the call as an
                    // error.
                    if ((exception = ExceptionFactory("GetProducedItem", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only Completed or None record the response. Otherwise, without a factory error,
                // the flags stay down and waiting continues.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // The console output and the Abort happen once per call, when the outcome is
                    // first seen.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItem data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItem> localVarResponse = null;
                        try
                        {
                            // Deserialized as ResProducedItem on the stepping thread; failures
                            // here are caught below.
                            data = (ResProducedItem) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItem));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItem>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Reports status 0 with the exception message and leaves the loop
                            // through break, so the enumerator yields nothing.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // After this yield, the next step invokes onCompleted and then finds isRun
                        // false.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Done without error or response: onError receives status 0 and the
                        // enumeration stops.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Sends a PUT, not a GET, to /building/{idx}/item/{code}/receive, the item path
        /// ProduceItem posts to plus a receive segment; no body is sent.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetProducedItemWithHttpInfoAsync (int idx, string code, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // idx -1 or a null code raises ApiException 400; an empty code string passes these
            // checks.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetProducedItem");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->GetProducedItem");

            var localVarPath = "/building/{idx}/item/{code}/receive";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // The per-request header copy keeps the defaults untouched.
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
            // Adds Accept only when a type was selected; a default Accept entry makes Add throw.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Path values come from ParameterToString, keyed by placeholder name; for example, idx
            // 2 and the given code fill {idx} and {code}.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The configured key with prefix replaces any default Authorization entry; an
                // empty or null key skips it.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Starts the PUT and returns the handle at once.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking form of GetProducedItem: the same request, then the factory check and
        /// ApiResponse wrapping.
        /// </summary>
        public ApiResponse< ResProducedItem > GetProducedItemWithHttpInfo (int idx, string code)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetProducedItem");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->GetProducedItem");

            var localVarPath = "/building/{idx}/item/{code}/receive";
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
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The integer status is kept for the wrapper.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null factory result is thrown unchanged.
                Exception exception = ExceptionFactory("GetProducedItem", localVarResponse);
                if (exception != null) throw exception;
            }

            // Duplicate response header names make ToDictionary throw ArgumentException here.
            return new ApiResponse<ResProducedItem>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItem) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItem)));
        }

        /// <summary>
        /// The items a building is producing.
        /// </summary>
        public ResProducedItems GetProducingItemList (int idx)
        {
             // Returns the Data of GetProducingItemListWithHttpInfo, a ResProducedItems rather
             // than a single item.
             ApiResponse<ResProducedItems> localVarResponse = GetProducingItemListWithHttpInfo(idx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Lazy polling enumerator. Its one non-null element is a ResProducedItems, and the idx -1
        /// check throws from the first MoveNext.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItems> GetProducingItemListAsync(int idx, IO.Swagger.Client.onCompleted<ResProducedItems> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetProducingItemListWithHttpInfoAsync(idx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory gets GetProducingItemList and the raw response; its result must
                    // be null or an ApiException.
                    if ((exception = ExceptionFactory("GetProducingItemList", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Completed and None are the only statuses that store the response.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // Writes Done. and aborts the handle before looking at error or response.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItems data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItems> localVarResponse = null;
                        try
                        {
                            // The list model is deserialized here; a failure is caught and
                            // reported with status 0.
                            data = (ResProducedItems) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItems));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItems>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // break leaves the loop, ending the sequence without yielding.
                            break;
                        }
                        // The list is yielded before onCompleted, which needs one more step.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Neither error nor response stored after done: reported as ApiException
                        // 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// A GET to /building/{idx}/items with no body; the response goes only to the callback.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetProducingItemListWithHttpInfoAsync (int idx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // Rejects only idx -1, with ApiException 400; other values, 0 included, reach the
            // request.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetProducingItemList");

            var localVarPath = "/building/{idx}/items";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied, so request-specific headers stay local.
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
            // A null selection omits Accept; an Accept key already among the defaults makes Add
            // throw ArgumentException.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Fills {idx} in localVarPath with ParameterToString(idx).
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Replaces a default Authorization entry when a non-empty key is configured.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // A GET with empty query, form and file collections.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking variant: CallApi, then ExceptionFactory, then an ApiResponse holding the
        /// deserialized list.
        /// </summary>
        public ApiResponse< ResProducedItems > GetProducingItemListWithHttpInfo (int idx)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->GetProducingItemList");

            var localVarPath = "/building/{idx}/items";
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

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory's result for GetProducingItemList decides between throwing and
                // returning.
                Exception exception = ExceptionFactory("GetProducingItemList", localVarResponse);
                if (exception != null) throw exception;
            }

            // Wraps status, headers and the list; duplicate header names throw.
            return new ApiResponse<ResProducedItems>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItems) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItems)));
        }

        /// <summary>
        /// Starts a building's level up.
        /// </summary>
        public ResBuildingUpdateInfo LevelUpBuilding (int idx)
        {
             // Returns the Data of LevelUpBuildingWithHttpInfo; exceptions propagate.
             ApiResponse<ResBuildingUpdateInfo> localVarResponse = LevelUpBuildingWithHttpInfo(idx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Polling enumerator for starting a level up; its element type ResBuildingUpdateInfo
        /// matches GetBuildingInfoAsync.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResBuildingUpdateInfo> LevelUpBuildingAsync(int idx, IO.Swagger.Client.onCompleted<ResBuildingUpdateInfo> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = LevelUpBuildingWithHttpInfoAsync(idx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // LevelUpBuilding is the name passed to the factory; a non-null result has to
                    // be an ApiException.
                    if ((exception = ExceptionFactory("LevelUpBuilding", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Stores the response only for Completed or None; other statuses leave the flags
                // as they are.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // Handling the outcome starts with console output and aborting the finished
                    // handle.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResBuildingUpdateInfo data = null;
                        IO.Swagger.Client.ApiResponse<ResBuildingUpdateInfo> localVarResponse = null;
                        try
                        {
                            // Deserialized as ResBuildingUpdateInfo inside the try, so malformed
                            // JSON reaches onError.
                            data = (ResBuildingUpdateInfo) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResBuildingUpdateInfo));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResBuildingUpdateInfo>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // An ApiException with status 0 carries the message; break ends the
                            // loop without a value.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // One value is yielded; onCompleted waits for the next step.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Done with no stored error or response sends an ApiException 0 to
                        // onError.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// A PUT to /building/{idx}/levelup with no body and only idx, unlike the finish and
        /// completed paths, which also need code.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle LevelUpBuildingWithHttpInfoAsync (int idx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // idx -1 is the missing marker and fails with ApiException 400.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->LevelUpBuilding");

            var localVarPath = "/building/{idx}/levelup";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A copy of the defaults for each request.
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
            // Accept is added only for a non-null selection; Add throws on a duplicate Accept key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // {idx} is the only placeholder filled.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The indexer assignment overwrites a copied Authorization default.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Starts the PUT asynchronously and returns the handle.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous level-up start: the same request through CallApi, then the factory check and
        /// wrapping.
        /// </summary>
        public ApiResponse< ResBuildingUpdateInfo > LevelUpBuildingWithHttpInfo (int idx)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->LevelUpBuilding");

            var localVarPath = "/building/{idx}/levelup";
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

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory may throw any exception type here.
                Exception exception = ExceptionFactory("LevelUpBuilding", localVarResponse);
                if (exception != null) throw exception;
            }

            // ResBuildingUpdateInfo is deserialized only if the factory returned null.
            return new ApiResponse<ResBuildingUpdateInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResBuildingUpdateInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResBuildingUpdateInfo)));
        }

        /// <summary>
        /// Completes a level up whose time is over.
        /// </summary>
        public ResProducedItem LevelUpBuildingCompleted (int idx, string code)
        {
             // Returns the Data of LevelUpBuildingCompletedWithHttpInfo; status code and headers
             // are dropped.
             ApiResponse<ResProducedItem> localVarResponse = LevelUpBuildingCompletedWithHttpInfo(idx, code);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Polling enumerator for completing a level up; idx and code are validated on the first
        /// step.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItem> LevelUpBuildingCompletedAsync(int idx, string code, IO.Swagger.Client.onCompleted<ResProducedItem> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = LevelUpBuildingCompletedWithHttpInfoAsync(idx, code, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory name is LevelUpBuildingCompleted, and a non-null result is cast
                    // to ApiException.
                    if ((exception = ExceptionFactory("LevelUpBuildingCompleted", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Completed or None stores the response; any other status without a factory error
                // leaves the enumerator waiting.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // The console line and the Abort mark the single pass that handles the
                    // outcome.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItem data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItem> localVarResponse = null;
                        try
                        {
                            // The body is read as ResProducedItem, the same type the finish calls
                            // return.
                            data = (ResProducedItem) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItem));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItem>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Errors from deserializing become ApiException 0; break skips the
                            // yield and onCompleted.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The yielded value precedes onCompleted by one step.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Reports the no-response case with status 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// A PUT to /building/{idx}/levelup/{code}/completed with no body. Compare
        /// FinishLevelUpBuilding, which uses a finish segment on the same prefix.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle LevelUpBuildingCompletedWithHttpInfoAsync (int idx, string code, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // Raises ApiException 400 when idx is -1, then when code is null; idx is checked
            // first.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->LevelUpBuildingCompleted");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->LevelUpBuildingCompleted");

            var localVarPath = "/building/{idx}/levelup/{code}/completed";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Headers start from a copy of the defaults.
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
            // A default entry named Accept makes Add throw ArgumentException.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Both path values pass through ParameterToString and are keyed by their placeholder
            // names.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Replaces any default Authorization value when the key is non-empty.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous variant with identical validation and request construction.
        /// </summary>
        public ApiResponse< ResProducedItem > LevelUpBuildingCompletedWithHttpInfo (int idx, string code)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->LevelUpBuildingCompleted");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->LevelUpBuildingCompleted");

            var localVarPath = "/building/{idx}/levelup/{code}/completed";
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
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null exception from the factory for LevelUpBuildingCompleted is thrown
                // before deserializing.
                Exception exception = ExceptionFactory("LevelUpBuildingCompleted", localVarResponse);
                if (exception != null) throw exception;
            }

            // Returns status, headers and the ResProducedItem; duplicate header names throw
            // ArgumentException.
            return new ApiResponse<ResProducedItem>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItem) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItem)));
        }

        /// <summary>
        /// Starts producing an item.
        /// </summary>
        public ResProducedItem ProduceItem (int idx, string code)
        {
             // Returns the Data of ProduceItemWithHttpInfo, letting its exceptions propagate.
             ApiResponse<ResProducedItem> localVarResponse = ProduceItemWithHttpInfo(idx, code);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Polling enumerator for starting production; the request is a POST, and ProduceItem is
        /// the factory name.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResProducedItem> ProduceItemAsync(int idx, string code, IO.Swagger.Client.onCompleted<ResProducedItem> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = ProduceItemWithHttpInfoAsync(idx, code, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // A non-null factory result must be an ApiException, since it is cast here.
                    if ((exception = ExceptionFactory("ProduceItem", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only Completed or None record a response; other statuses keep the enumerator
                // waiting.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResProducedItem data = null;
                        IO.Swagger.Client.ApiResponse<ResProducedItem> localVarResponse = null;
                        try
                        {
                            // ResProducedItem is deserialized from the POST response; failures go
                            // to onError.
                            data = (ResProducedItem) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResProducedItem));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResProducedItem>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Status 0 and break end the sequence with no value.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // onCompleted runs on the step after this yield.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // No error and no response after done: a status 0 report.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// A POST to /building/{idx}/item/{code} with no body, the base item path that the finish
        /// and receive paths extend.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle ProduceItemWithHttpInfoAsync (int idx, string code, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // idx -1 or a null code fails with ApiException 400 before anything is sent; idx is
            // checked first.
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->ProduceItem");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->ProduceItem");

            var localVarPath = "/building/{idx}/item/{code}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            // A header dictionary copied from the defaults for this request only.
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
            // Add throws if Accept is already present among the defaults.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // For example, idx 4 fills {idx} with ParameterToString(4), and code fills {code} the
            // same way.
            if (idx != -1) localVarPathParams.Add("idx", Configuration.ApiClient.ParameterToString(idx)); // path parameter
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Sets Authorization through the indexer when the configured key is non-empty.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // The POST starts with a null body, and the handle returns at once.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking POST: the same validation and request, then the factory check and wrapping.
        /// </summary>
        public ApiResponse< ResProducedItem > ProduceItemWithHttpInfo (int idx, string code)
        {
            if (idx == -1)
                throw new ApiException(400, "Missing required parameter 'idx' when calling BuildingApi->ProduceItem");
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->ProduceItem");

            var localVarPath = "/building/{idx}/item/{code}";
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
            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees ProduceItem; any non-null result is thrown unchanged.
                Exception exception = ExceptionFactory("ProduceItem", localVarResponse);
                if (exception != null) throw exception;
            }

            // Deserialization into ResProducedItem happens only after the factory check.
            return new ApiResponse<ResProducedItem>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResProducedItem) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResProducedItem)));
        }

        /// <summary>
        /// Unlocks a building for the user.
        /// </summary>
        public ResBuilding UnlockBuilding (string code, int userIdx)
        {
             // Returns the Data of UnlockBuildingWithHttpInfo; the arguments come in the order
             // code, then userIdx.
             ApiResponse<ResBuilding> localVarResponse = UnlockBuildingWithHttpInfo(code, userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Polling enumerator that yields one ResBuilding; code and userIdx are validated on the
        /// first step.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResBuilding> UnlockBuildingAsync(string code, int userIdx, IO.Swagger.Client.onCompleted<ResBuilding> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = UnlockBuildingWithHttpInfoAsync(code, userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // UnlockBuilding is the factory name, and a non-null result is cast to
                    // ApiException.
                    if ((exception = ExceptionFactory("UnlockBuilding", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Completed or None store the response; other statuses without a factory error
                // leave the loop yielding null.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // The outcome pass writes Done., aborts the handle and lowers isRun.
                    Console.WriteLine("Done.");
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResBuilding data = null;
                        IO.Swagger.Client.ApiResponse<ResBuilding> localVarResponse = null;
                        try
                        {
                            // The result is deserialized as ResBuilding, a type no other method
                            // here returns.
                            data = (ResBuilding) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResBuilding));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResBuilding>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Reports ApiException 0 and leaves the loop without yielding.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The ResBuilding is yielded, and onCompleted follows on the next step.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Done without a stored outcome: ApiException 0 goes to onError.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// A POST to /building/{code}/unlock/to/{user_idx} with no body; code comes first in this
        /// path.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle UnlockBuildingWithHttpInfoAsync (string code, int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // code is checked before userIdx, so a null code with userIdx -1 reports code; both
            // raise ApiException 400.
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->UnlockBuilding");
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling BuildingApi->UnlockBuilding");

            var localVarPath = "/building/{code}/unlock/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A per-request copy of the default headers.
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
            // Accept is added through Add, which throws on a duplicate default key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter
            // The path key is user_idx, matching the {user_idx} placeholder rather than the
            // parameter name userIdx.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // A non-empty configured key replaces any default Authorization entry.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // The POST starts asynchronously with a null body, and the handle is returned.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking variant of the unlock call, sent with CallApi.
        /// </summary>
        public ApiResponse< ResBuilding > UnlockBuildingWithHttpInfo (string code, int userIdx)
        {
            if (code == null)
                throw new ApiException(400, "Missing required parameter 'code' when calling BuildingApi->UnlockBuilding");
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling BuildingApi->UnlockBuilding");

            var localVarPath = "/building/{code}/unlock/to/{user_idx}";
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

            if (code != null) localVarPathParams.Add("code", Configuration.ApiClient.ParameterToString(code)); // path parameter
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory's result for UnlockBuilding, when non-null, is thrown as is.
                Exception exception = ExceptionFactory("UnlockBuilding", localVarResponse);
                if (exception != null) throw exception;
            }

            // Wraps the status code, headers and the ResBuilding body.
            return new ApiResponse<ResBuilding>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResBuilding) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResBuilding)));
        }
    }
}
