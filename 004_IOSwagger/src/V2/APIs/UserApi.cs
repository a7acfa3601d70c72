/*
 * Wraps the server's per-user HTTP endpoints in typed C# calls built on RestSharp. These cover
 * costumes, friends, giftbox, inventory, missions, times, buildings, user info, wallet,
 * registration and icon change. Each endpoint has a blocking method that returns only the model
 * and delegates to a WithHttpInfo variant. That variant validates arguments, builds path, headers
 * and body, calls Configuration.ApiClient.CallApi, lets ExceptionFactory reject the response, and
 * deserializes it. All endpoints except GetUnlockedBuildings also have a WithHttpInfoAsync builder
 * for CallApiAsync, plus an iterator Async method that polls an isAsyncModeRunble until the
 * response callback marks it done. Configuration and ExceptionFactory are the instance state every
 * call reads, and both constructors set them through setConfig before any request can run.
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
    /// One user's own data, each keyed by the user index.
    /// </summary>
    public class UserApi : IUserApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Mailbox shared between the RestSharp completion callback and the polling loop of an
        /// Async iterator. The callback stores either an error or a response and raises isDone; the
        /// loop reads them and clears isRun to stop. Each Async call creates its own instance, so
        /// two calls in flight never share flags. In this class T is always IRestResponse.
        /// </summary>
        public class isAsyncModeRunble<T>{
            /// <summary>
            /// Raised by the callback once a factory error or a usable response exists; nothing
            /// sets it back to false, so an instance is used for one request only.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Keeps the polling loop alive; the loop clears it itself on the pass that first sees
            /// isDone.
            /// </summary>
            public bool isRun = true;
            /// <summary>
            /// Filled with the exception returned by ExceptionFactory; when non-null the iterator
            /// reports it and ignores response.
            /// </summary>
            public IO.Swagger.Client.ApiException error {get; set;}
            /// <summary>
            /// Raw RestSharp response kept for deserialization inside the iterator; set to null
            /// whenever error is set.
            /// </summary>
            public T response {get; set;}
        }
        /// <summary>
        /// Starts as a single-target delegate returning null for every call, so no response would
        /// be turned into an exception; setConfig replaces it during construction with
        /// Configuration.DefaultExceptionFactory.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// Picks the default configuration first, then writes basePath into its BasePath; the write
        /// lands on the object setConfig selected, so anything else holding that same Configuration
        /// object sees the new base path too.
        /// </summary>
        public UserApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        /// <summary>
        /// A null or omitted configuration falls back to Configuration.Default inside setConfig.
        /// </summary>
        public UserApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        /// <summary>
        /// May be called again later to swap configurations. Every call also resets
        /// ExceptionFactory to Configuration.DefaultExceptionFactory, so a custom factory assigned
        /// earlier is discarded and must be assigned again after this call.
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
       /// <summary>
       /// Reads the URL through Configuration.ApiClient.RestClient at call time rather than from a
       /// stored string, so it reflects an ApiClient replaced on the configuration later.
       /// </summary>
       public String GetBasePath()
       {
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      /// <summary>
      /// Read on every request for default headers, the API key and the ApiClient. Reassigning it
      /// affects all later calls, and also Async iterators that have not yet deserialized, since
      /// they read Configuration.ApiClient only when the response arrives.
      /// </summary>
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      /// <summary>
      /// Consulted after each response with the operation name and the raw response. A non-null
      /// result is thrown by the WithHttpInfo methods and handed to onError by the Async iterators.
      /// </summary>
      public IO.Swagger.Client.ExceptionFactory ExceptionFactory
      {
          get
          {
              // Invoking a delegate combined with += returns only its last target's result, so a
              // multicast factory is refused here with InvalidOperationException. Because each
              // request reads this getter, the throw appears on the next request, not at the
              // moment of assignment.
              if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
              {
                  throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
              }
              return _exceptionFactory;
          }
          // Accepts any value, including null; a null factory makes every request skip the
          // exception check and go straight to deserialization.
          set { _exceptionFactory = value; }
      }

#region Instance Headers
        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            // Returns a new dictionary filled from Configuration.DefaultHeader, so edits to the
            // result leave the configuration's headers unchanged.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Writes into the configuration itself, so the header is copied into every later
            // request made with that Configuration, by this or any other API object using it.
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// The costumes the user owns.
        /// </summary>
        public ResGetCostumes GetAllCostumes (int userIdx)
        {
             // Blocking call: the whole request runs on the calling thread through
             // GetAllCostumesWithHttpInfo, and only the deserialized body is kept. Status code and
             // headers are dropped, and ApiExceptions from validation or from ExceptionFactory
             // reach the caller unchanged.
             ApiResponse<ResGetCostumes> localVarResponse = GetAllCostumesWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Iterator meant to be stepped with MoveNext until it returns false. Because an iterator
        /// body runs lazily, neither the request nor the userIdx check happens until the first
        /// MoveNext, so userIdx -1 throws from that MoveNext. While waiting it yields null. On
        /// success it yields the ResGetCostumes once and calls callback one step later. On failure
        /// it calls error and ends without yielding data.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResGetCostumes> GetAllCostumesAsync(int userIdx, IO.Swagger.Client.onCompleted<ResGetCostumes> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Fresh mailbox for this call; the lambda below captures it, which is how the
            // completion callback and the loop further down share isDone, error and response.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // Sends the request on the first step and keeps its handle so the loop can abort it
            // once a result has been captured.
            RestSharp.RestRequestAsyncHandle request = GetAllCostumesWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                // The factory sees the raw response before any status test, so an exception it
                // returns takes precedence over the Completed or None check and leaves response
                // null.
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("GetAllCostumes", res)) != null)
                    {
                        apiRunble.isDone = true;
                        // The factory must return an ApiException or a subclass here, since its
                        // result is cast before being stored.
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only Completed and None count as a usable response and raise isDone; for any
                // other RestSharp status this callback leaves the mailbox as it was.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    // Clears any error so the loop takes the success branch; isDone is written
                    // last, after response is in place.
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // Each pass either waits by yielding null or, once isDone is seen, handles the
            // outcome; the condition is checked again only after the trailing yield return null.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // Prints Done. to standard output for every finished request, success or
                    // error, then aborts the handle since the outcome is already captured.
                    Console.WriteLine("Done.");
                    request.Abort();
                    // With isRun false the while condition fails at its next check, so at most one
                    // more yield return null follows the outcome handling.
                    apiRunble.isRun = false;
                    // Error branch: hands the factory's exception to error when one was passed;
                    // with no error delegate, the failure just ends the enumeration without a
                    // value.
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Declared outside the try because C# forbids yield return inside a try
                        // block that has a catch clause, so the result is yielded after the try
                        // ends.
                        ResGetCostumes data = null;
                        IO.Swagger.Client.ApiResponse<ResGetCostumes> localVarResponse = null;
                        try
                        {
                            // Deserialization uses Configuration.ApiClient as it is now, not as it
                            // was when the request was sent.
                            data = (ResGetCostumes) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResGetCostumes));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            // ToDictionary throws ArgumentException if two headers share a name,
                            // for example two Set-Cookie headers; inside this try that becomes an
                            // onError report instead of an exception out of MoveNext.
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResGetCostumes>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Any deserialization or header failure is wrapped as an ApiException
                            // with code 0 carrying the original message.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // break leaves the while loop, so the iterator ends without yielding
                            // data and without calling callback.
                            break;
                        }
                        // Success trace: steps 1 to n yield null while pending; the step that sees
                        // isDone yields this ResGetCostumes; the next step calls callback and
                        // yields null; the step after that returns false.
                        yield return localVarResponse.Data;
                        // Runs only if the consumer calls MoveNext again after receiving the data;
                        // a consumer that stops at the first non-null value never triggers it.
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Reached when isDone is set but neither error nor response holds a value;
                        // reported as an ApiException with code 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Yielded on every waiting pass and once more after a success, so consumers must
                // read null as not ready yet.
                yield return null;
            }
        }
        /// <summary>
        /// Builds GET /user/{user_idx}/costumes and starts it through CallApiAsync without waiting;
        /// callback receives the raw response and the handle. Unlike the blocking builder it runs
        /// no ExceptionFactory and no deserialization, so the callback must do both, as
        /// GetAllCostumesAsync does.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetAllCostumesWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // -1 is the marker for a missing userIdx and is rejected with ApiException code 400
            // before anything is sent; every other int, including 0 and other negatives, is
            // accepted.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetAllCostumes");

            // The {user_idx} placeholder matches the user_idx key added to localVarPathParams
            // further down.
            var localVarPath = "/user/{user_idx}/costumes";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copying the defaults gives this request its own header dictionary, so the Accept and
            // Authorization entries added below never change Configuration.DefaultHeader.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // Content-Type candidates; SelectHeaderContentType picks the one passed along, even
            // though this GET sends no body.
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // JSON is the only Accept candidate; if SelectHeaderAccept returns null, no Accept
            // header is sent.
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Add, unlike the indexer used for Authorization, throws ArgumentException when the
            // copied defaults already hold an Accept key, so Configuration.DefaultHeader must not
            // contain one.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The guard above has already rejected -1, so user_idx is always set here;
            // ParameterToString turns the int into the text used for the placeholder.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Set only when GetApiKeyWithPrefix yields a non-empty string, and through the
                // indexer, so it overwrites any Authorization copied from the defaults. With no
                // key, the request goes out without that header.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Query, form and file collections stay empty and the body stays null for this GET;
            // the cast expects CallApiAsync to hand back a RestRequestAsyncHandle.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous form of the same request: sends it with CallApi and lets ExceptionFactory
        /// reject the response. It then wraps the status code, the headers and the deserialized
        /// ResGetCostumes in an ApiResponse.
        /// </summary>
        public ApiResponse< ResGetCostumes > GetAllCostumesWithHttpInfo (int userIdx)
        {
            // Same -1 guard as the async builder; the exception is thrown before any network work,
            // so the caller gets it immediately.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetAllCostumes");

            var localVarPath = "/user/{user_idx}/costumes";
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

            // Blocks the calling thread until RestSharp returns the response.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The HttpStatusCode enum is cast to its number, for example OK becomes 200; the value
            // is used only in the returned ApiResponse.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // With a null factory, every response, whatever its status, goes on to
            // deserialization.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAllCostumes", localVarResponse);
                // The factory's exception is thrown as it was built, so callers see exactly its
                // type and code.
                if (exception != null) throw exception;
            }

            // Header names become dictionary keys, so a repeated header name makes ToDictionary
            // throw ArgumentException out of this method.
            return new ApiResponse<ResGetCostumes>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResGetCostumes) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResGetCostumes)));
        }

        /// <summary>
        /// The friends and the friend requests sent and received.
        /// </summary>
        public ResFriends GetFriends (int userIdx)
        {
             // Returns only the ResFriends body; ApiExceptions from the -1 guard or from
             // ExceptionFactory propagate to the caller.
             ApiResponse<ResFriends> localVarResponse = GetFriendsWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Step-driven counterpart of GetFriends: it yields null while the friends request is
        /// pending and the ResFriends once when it arrives, and it calls onCompleted on the step
        /// after that. As with every iterator here, nothing is sent until the first MoveNext.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResFriends> GetFriendsAsync(int userIdx, IO.Swagger.Client.onCompleted<ResFriends> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetFriendsWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // GetFriends is the operation name the factory receives, the same string
                    // GetFriendsWithHttpInfo passes, so a factory that branches on names treats
                    // both paths alike.
                    if ((exception = ExceptionFactory("GetFriends", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResFriends data = null;
                        IO.Swagger.Client.ApiResponse<ResFriends> localVarResponse = null;
                        try
                        {
                            // The body is read as ResFriends; a body that cannot be read that way
                            // lands in the catch and reaches onError with code 0.
                            data = (ResFriends) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResFriends));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResFriends>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // Yielded exactly once per successful enumeration, after which only one
                        // null remains before the end.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET /user/{user_idx}/friends and returns the handle at once; the supplied
        /// callback must do its own factory check and deserialization.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetFriendsWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetFriends");

            var localVarPath = "/user/{user_idx}/friends";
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

            // For userIdx 0 the guard passes and user_idx is taken from ParameterToString(0); only
            // -1 is treated as missing.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking builder for the friends endpoint; its setup matches GetFriendsWithHttpInfoAsync
        /// line for line, differing only in using CallApi and handling the response itself.
        /// </summary>
        public ApiResponse< ResFriends > GetFriendsWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetFriends");

            var localVarPath = "/user/{user_idx}/friends";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null exception from the factory is thrown before deserialization, so an
                // error body is never read as ResFriends here.
                Exception exception = ExceptionFactory("GetFriends", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResFriends>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResFriends) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResFriends)));
        }

        /// <summary>
        /// The unopened gifts.
        /// </summary>
        public ResGiftboxes GetGiftbox (int userIdx)
        {
             // Blocking fetch of the giftbox; the ApiResponse wrapper is built and then reduced to
             // its Data.
             ApiResponse<ResGiftboxes> localVarResponse = GetGiftboxWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Iterator over the giftbox request with the same step pattern as the other Async methods:
        /// nulls while pending, the ResGiftboxes once, then one more null during which onCompleted
        /// runs.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResGiftboxes> GetGiftboxAsync(int userIdx, IO.Swagger.Client.onCompleted<ResGiftboxes> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetGiftboxWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory gets the name GetGiftbox; if it returns an exception, isDone is
                    // raised with response cleared.
                    if ((exception = ExceptionFactory("GetGiftbox", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResGiftboxes data = null;
                        IO.Swagger.Client.ApiResponse<ResGiftboxes> localVarResponse = null;
                        try
                        {
                            // The stored response is deserialized only here, after the loop has
                            // seen isDone, never inside the completion callback.
                            data = (ResGiftboxes) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResGiftboxes));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResGiftboxes>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET /user/{user_idx}/giftbox; argument errors throw synchronously from this
        /// method before any handle exists.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetGiftboxWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetGiftbox");

            var localVarPath = "/user/{user_idx}/giftbox";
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

            // user_idx is the only path parameter; the query list stays empty.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous giftbox request; exceptions from CallApi itself are not caught here and
        /// reach the caller.
        /// </summary>
        public ApiResponse< ResGiftboxes > GetGiftboxWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetGiftbox");

            var localVarPath = "/user/{user_idx}/giftbox";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // Captured before the factory check; a rejected response never gets its status code
            // into an ApiResponse.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetGiftbox", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResGiftboxes>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResGiftboxes) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResGiftboxes)));
        }

        /// <summary>
        /// The items the user holds.
        /// </summary>
        public ResInventory GetInventory (int userIdx)
        {
             // Blocking fetch of the inventory returning just the ResInventory body.
             ApiResponse<ResInventory> localVarResponse = GetInventoryWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Drives GetInventoryWithHttpInfoAsync step by step; the userIdx check and the send both
        /// happen on the first MoveNext, not when this method is called.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResInventory> GetInventoryAsync(int userIdx, IO.Swagger.Client.onCompleted<ResInventory> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetInventoryWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // Operation name GetInventory is passed so the factory can label its exception
                    // for this endpoint.
                    if ((exception = ExceptionFactory("GetInventory", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResInventory data = null;
                        IO.Swagger.Client.ApiResponse<ResInventory> localVarResponse = null;
                        try
                        {
                            // The response is deserialized as ResInventory; if this throws, the
                            // iterator reports code 0 and stops without yielding data.
                            data = (ResInventory) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResInventory));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResInventory>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET /user/{user_idx}/inventory; the returned handle is what the iterator aborts
        /// once the result is captured.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetInventoryWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetInventory");

            var localVarPath = "/user/{user_idx}/inventory";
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
            // Accept is added only when SelectHeaderAccept gives a value, and Add throws if the
            // default headers already have that key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous inventory request that returns status code, headers and ResInventory
        /// together.
        /// </summary>
        public ApiResponse< ResInventory > GetInventoryWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetInventory");

            var localVarPath = "/user/{user_idx}/inventory";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees the response with the name GetInventory; a returned exception
                // stops the method before deserialization.
                Exception exception = ExceptionFactory("GetInventory", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResInventory>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResInventory) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResInventory)));
        }

        /// <summary>
        /// The missions and their progress.
        /// </summary>
        public ResEventMissions GetMissionList (int userIdx)
        {
             // Returns the mission list as ResEventMissions; despite the method name, the request
             // goes to the missions path.
             ApiResponse<ResEventMissions> localVarResponse = GetMissionListWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Step-driven mission list request; error goes to onError, success is yielded once and
        /// then passed to onCompleted on the following step.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResEventMissions> GetMissionListAsync(int userIdx, IO.Swagger.Client.onCompleted<ResEventMissions> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetMissionListWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("GetMissionList", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResEventMissions data = null;
                        IO.Swagger.Client.ApiResponse<ResEventMissions> localVarResponse = null;
                        try
                        {
                            // The stored response is read as ResEventMissions, the same model the
                            // blocking path returns.
                            data = (ResEventMissions) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResEventMissions));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResEventMissions>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Builds the GET for the mission list and hands it to CallApiAsync; the callback receives
        /// the raw RestSharp response.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetMissionListWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetMissionList");

            // The path segment is missions, not mission list; the {user_idx} placeholder is filled
            // from the user_idx path parameter.
            var localVarPath = "/user/{user_idx}/missions";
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

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous mission list request; the ApiResponse pairs the numeric status with the
        /// deserialized ResEventMissions.
        /// </summary>
        public ApiResponse< ResEventMissions > GetMissionListWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetMissionList");

            var localVarPath = "/user/{user_idx}/missions";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Name GetMissionList is passed to the factory here, matching the iterator, so
                // both paths produce the same exception for the same response.
                Exception exception = ExceptionFactory("GetMissionList", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResEventMissions>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResEventMissions) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResEventMissions)));
        }

        /// <summary>
        /// The server time and the gacha and ticket times.
        /// </summary>
        public ResTimes GetTimes (int userIdx)
        {
             // Blocking fetch of the times data for a user as ResTimes.
             ApiResponse<ResTimes> localVarResponse = GetTimesWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Iterator for the times request; a consumer should keep stepping until it ends so that
        /// onCompleted also runs.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResTimes> GetTimesAsync(int userIdx, IO.Swagger.Client.onCompleted<ResTimes> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetTimesWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("GetTimes", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResTimes data = null;
                        IO.Swagger.Client.ApiResponse<ResTimes> localVarResponse = null;
                        try
                        {
                            // Reads the stored response as ResTimes; header and deserialization
                            // errors both surface through onError as code 0.
                            data = (ResTimes) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResTimes));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResTimes>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET /user/{user_idx}/times without waiting; the -1 guard throws before any
        /// network work.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetTimesWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetTimes");

            // Path for the times data, keyed by the user index like the other GET endpoints here.
            var localVarPath = "/user/{user_idx}/times";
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

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous times request; the factory runs before deserialization, so a rejected
        /// response throws instead of returning data.
        /// </summary>
        public ApiResponse< ResTimes > GetTimesWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetTimes");

            var localVarPath = "/user/{user_idx}/times";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetTimes", localVarResponse);
                // A non-null exception is thrown unchanged; a null result lets the response
                // continue to deserialization.
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResTimes>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResTimes) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResTimes)));
        }

        /// <summary>
        /// The buildings the user has unlocked.
        /// </summary>
        public ResBuildings GetUnlockedBuildings (int userIdx)
        {
             // Blocking fetch of unlocked buildings; returns only the ResBuildings body.
             ApiResponse<ResBuildings> localVarResponse = GetUnlockedBuildingsWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// The only endpoint in this class with no WithHttpInfoAsync or iterator form, so buildings
        /// can only be fetched by blocking calls. It otherwise follows the same validate, build,
        /// CallApi, factory, deserialize sequence.
        /// </summary>
        public ApiResponse< ResBuildings > GetUnlockedBuildingsWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetUnlockedBuildings");

            // GET path for the buildings list; user_idx fills the placeholder.
            var localVarPath = "/user/{user_idx}/buildings";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Operation name GetUnlockedBuildings is what the factory receives for this
                // endpoint.
                Exception exception = ExceptionFactory("GetUnlockedBuildings", localVarResponse);
                if (exception != null) throw exception;
            }

            // Status code, header dictionary and ResBuildings body are returned together; a
            // duplicate header name throws from ToDictionary before the body is read.
            return new ApiResponse<ResBuildings>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResBuildings) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResBuildings)));
        }

        /// <summary>
        /// One user's public information.
        /// </summary>
        public ResUserInfo GetUserInfo (int userIdx)
        {
             // Blocking fetch of one user's public information as ResUserInfo.
             ApiResponse<ResUserInfo> localVarResponse = GetUserInfoWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Step-driven user info request; the response is deserialized as ResUserInfo only on the
        /// step that first sees isDone.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResUserInfo> GetUserInfoAsync(int userIdx, IO.Swagger.Client.onCompleted<ResUserInfo> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetUserInfoWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("GetUserInfo", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResUserInfo data = null;
                        IO.Swagger.Client.ApiResponse<ResUserInfo> localVarResponse = null;
                        try
                        {
                            // The same ResUserInfo model that RegisterUser returns is used here.
                            data = (ResUserInfo) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResUserInfo));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResUserInfo>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET on the bare user path; the callback receives the raw response and must run
        /// its own factory check.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetUserInfoWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetUserInfo");

            // Unlike the other GETs this path has no suffix after {user_idx}.
            var localVarPath = "/user/{user_idx}";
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

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous user info request returning an ApiResponse with the status code, headers and
        /// ResUserInfo.
        /// </summary>
        public ApiResponse< ResUserInfo > GetUserInfoWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetUserInfo");

            var localVarPath = "/user/{user_idx}";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory is called with GetUserInfo; if it returns null, the response is
                // deserialized whatever its status.
                Exception exception = ExceptionFactory("GetUserInfo", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResUserInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResUserInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResUserInfo)));
        }

        /// <summary>
        /// The user's wallet.
        /// </summary>
        public ResWallet GetWallet (int userIdx)
        {
             // Blocking fetch of the wallet; returns only the ResWallet body.
             ApiResponse<ResWallet> localVarResponse = GetWalletWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Iterator for the wallet request: nulls while pending, the ResWallet once, then one more
        /// step on which onCompleted runs.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResWallet> GetWalletAsync(int userIdx, IO.Swagger.Client.onCompleted<ResWallet> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetWalletWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("GetWallet", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResWallet data = null;
                        IO.Swagger.Client.ApiResponse<ResWallet> localVarResponse = null;
                        try
                        {
                            // The stored response is read as ResWallet; failures here are reported
                            // once through onError and end the iteration.
                            data = (ResWallet) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResWallet));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResWallet>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Starts GET /user/{user_idx}/wallet and returns its handle immediately.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetWalletWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetWallet");

            // Wallet path under the user index; the authorization header is added only when an API
            // key is configured.
            var localVarPath = "/user/{user_idx}/wallet";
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

            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous wallet request following the same sequence as the other blocking builders.
        /// </summary>
        public ApiResponse< ResWallet > GetWalletWithHttpInfo (int userIdx)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->GetWallet");

            var localVarPath = "/user/{user_idx}/wallet";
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

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory result for GetWallet is thrown as it is; the caller sees the
                // factory's own exception type.
                Exception exception = ExceptionFactory("GetWallet", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResWallet>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResWallet) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResWallet)));
        }

        /// <summary>
        /// Makes a new user under an account.
        /// </summary>
        public ResUserInfo RegisterUser (Bodynickname bodyNickname)
        {
             // Blocking registration: posts bodyNickname and returns the created user's
             // ResUserInfo.
             ApiResponse<ResUserInfo> localVarResponse = RegisterUserWithHttpInfo(bodyNickname);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Step-driven registration; a null bodyNickname makes the first MoveNext throw
        /// ApiException 400 instead of yielding.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResUserInfo> RegisterUserAsync(Bodynickname bodyNickname, IO.Swagger.Client.onCompleted<ResUserInfo> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = RegisterUserWithHttpInfoAsync(bodyNickname, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory is given RegisterUser and the raw POST response; a returned
                    // exception becomes the iterator's error.
                    if ((exception = ExceptionFactory("RegisterUser", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        ResUserInfo data = null;
                        IO.Swagger.Client.ApiResponse<ResUserInfo> localVarResponse = null;
                        try
                        {
                            data = (ResUserInfo) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResUserInfo));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResUserInfo>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        public RestSharp.RestRequestAsyncHandle RegisterUserWithHttpInfoAsync (Bodynickname bodyNickname, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // Here the missing-value check is null, not -1, because the argument is an object; a
            // null body is rejected with code 400.
            if (bodyNickname == null)
                throw new ApiException(400, "Missing required parameter 'bodyNickname' when calling UserApi->RegisterUser");

            // POST to /user with no path parameters, so localVarPathParams stays empty.
            var localVarPath = "/user";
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

            // The model is turned into the request body by ApiClient.Serialize before the
            // Authorization header is added.
            if (bodyNickname != null && bodyNickname.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyNickname); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyNickname; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // The only difference from the GET builders is the POST method and a non-null body
            // passed to CallApiAsync.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous registration; it validates, serializes the body, posts it, runs the factory
        /// and deserializes the reply as ResUserInfo.
        /// </summary>
        public ApiResponse< ResUserInfo > RegisterUserWithHttpInfo (Bodynickname bodyNickname)
        {
            // The null guard runs before any header or body work, so nothing is serialized for a
            // missing body.
            if (bodyNickname == null)
                throw new ApiException(400, "Missing required parameter 'bodyNickname' when calling UserApi->RegisterUser");

            var localVarPath = "/user";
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

            if (bodyNickname != null && bodyNickname.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyNickname); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyNickname; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Blocks until the POST completes; the serialized body goes in localVarPostBody while
            // form and file collections stay empty.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("RegisterUser", localVarResponse);
                if (exception != null) throw exception;
            }

            // Returns the reply as ResUserInfo, the same model GetUserInfo returns for an existing
            // user.
            return new ApiResponse<ResUserInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResUserInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResUserInfo)));
        }

        /// <summary>
        /// Changes the user's icon.
        /// </summary>
        public DefaultResponse UpdateUserIcon (int userIdx, int iconId)
        {
             // Blocking icon change; returns the DefaultResponse body from the PUT.
             ApiResponse<DefaultResponse> localVarResponse = UpdateUserIconWithHttpInfo(userIdx, iconId);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Step-driven icon change; both userIdx and iconId are checked on the first MoveNext, and
        /// the DefaultResponse is yielded once on success.
        /// </summary>
        public System.Collections.Generic.IEnumerator<DefaultResponse> UpdateUserIconAsync(int userIdx, int iconId, IO.Swagger.Client.onCompleted<DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = UpdateUserIconWithHttpInfoAsync(userIdx, iconId, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The name UpdateUserIcon goes to the factory, matching the blocking path.
                    if ((exception = ExceptionFactory("UpdateUserIcon", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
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
                        DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<DefaultResponse> localVarResponse = null;
                        try
                        {
                            // The PUT reply is read as DefaultResponse rather than as a user
                            // model.
                            data = (DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Builds the PUT for the icon change with two path parameters and no body, then starts it
        /// with CallApiAsync.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle UpdateUserIconWithHttpInfoAsync (int userIdx, int iconId, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // userIdx is checked first, so with userIdx -1 and iconId -1 the exception names
            // userIdx.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->UpdateUserIcon");
            // iconId uses the same -1 marker for missing; any other value, including 0, is sent.
            if (iconId == -1)
                throw new ApiException(400, "Missing required parameter 'iconId' when calling UserApi->UpdateUserIcon");

            // Both placeholders must match the keys added below: user_idx and icon_id.
            var localVarPath = "/user/{user_idx}/icon/{icon_id}";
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
            // After both guards, each path parameter is always set; for userIdx 3 and iconId 12
            // the dictionary holds user_idx and icon_id taken from ParameterToString of those
            // ints.
            if (iconId != -1) localVarPathParams.Add("icon_id", Configuration.ApiClient.ParameterToString(iconId)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // PUT with localVarPostBody still null, so the icon id travels only in the path.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous icon change; validation, header setup and both path parameters match the
        /// async builder.
        /// </summary>
        public ApiResponse< DefaultResponse > UpdateUserIconWithHttpInfo (int userIdx, int iconId)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling UserApi->UpdateUserIcon");
            if (iconId == -1)
                throw new ApiException(400, "Missing required parameter 'iconId' when calling UserApi->UpdateUserIcon");

            var localVarPath = "/user/{user_idx}/icon/{icon_id}";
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
            // icon_id fills the second placeholder; ParameterToString converts the int as for
            // user_idx.
            if (iconId != -1) localVarPathParams.Add("icon_id", Configuration.ApiClient.ParameterToString(iconId)); // path parameter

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
                // The factory is consulted for UpdateUserIcon before the reply is read as
                // DefaultResponse.
                Exception exception = ExceptionFactory("UpdateUserIcon", localVarResponse);
                if (exception != null) throw exception;
            }

            // Status code, headers and DefaultResponse are returned together; header name clashes
            // throw from ToDictionary before the body is read.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }
    }
}
