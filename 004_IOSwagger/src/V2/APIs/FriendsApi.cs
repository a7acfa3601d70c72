/*
 * Wraps seven friend-related REST endpoints for a RestSharp-based client: accept, delete accepted,
 * delete requested, find by nickname, recommended friends, reject and request. Each endpoint has
 * four entry points. A plain method returns only the model. A WithHttpInfo method sends
 * synchronously and returns status, headers and model. A WithHttpInfoAsync method builds the same
 * request and hands the raw response to a callback. An Async iterator polls that callback's
 * outcome and delivers the model through yield and onCompleted or onError. Every request reads the
 * shared Configuration for the ApiClient, default headers and Authorization key, so Configuration
 * must be assigned first; both constructors do this through setConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    /// <summary>
    /// Keeps no per-request state. Every request method rebuilds its path, headers and body from
    /// Configuration when it is called, so replacing Configuration affects only calls started
    /// afterwards. The Async iterators are the exception, because they read Configuration.ApiClient
    /// again when they deserialize the finished response.
    /// </summary>
    public class FriendsApi : IFriendsApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Mutable result slot shared between the completion lambda given to a WithHttpInfoAsync
        /// method and the polling loop in the matching Async iterator. The lambda writes error or
        /// response and then isDone. The loop waits for isDone and only then reads the other two
        /// fields. Every use in this class instantiates it with T as RestSharp.IRestResponse.
        /// </summary>
        public class isAsyncModeRunble<T>{
            /// <summary>
            /// Stays false until the completion lambda records either an error or a response. While
            /// it is false the polling loop does nothing but yield null.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Keeps the polling loop alive. The loop clears it in the same pass that first sees
            /// isDone, so the result is handled once and the next test of the while condition ends
            /// the iterator.
            /// </summary>
            public bool isRun = true;
            /// <summary>
            /// Filled only when ExceptionFactory returned an exception for the response; the
            /// success branch resets it to null, so a non-null value always means failure.
            /// </summary>
            public IO.Swagger.Client.ApiException error {get; set;}
            /// <summary>
            /// Raw RestSharp response, stored untouched by the lambda; conversion into the model
            /// happens later inside the polling loop, not in the completion callback.
            /// </summary>
            public T response {get; set;}
        }
        /// <summary>
        /// Initial factory maps every response to null, meaning no error. Both constructors replace
        /// it through setConfig with Configuration.DefaultExceptionFactory, so this value only
        /// matters if setConfig is bypassed.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// Starts from the default configuration and then overrides its base path, so requests go
        /// to basePath while using the default headers and API keys.
        /// </summary>
        public FriendsApi(String basePath)
        {
            // Must come first. Configuration is null until setConfig runs, so assigning BasePath
            // before this call would throw NullReferenceException.
            this.setConfig(null);
            // Writes to the very object Configuration.Default returned; no copy is made here, so
            // anything else holding that object also sees the new base path.
            Configuration.BasePath = basePath;
        }
        /// <summary>
        /// Omitting the argument or passing null makes setConfig fall back to
        /// Configuration.Default.
        /// </summary>
        public FriendsApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        /// <summary>
        /// Can be called again later to retarget an existing instance. Each call replaces
        /// Configuration and also resets ExceptionFactory, so later requests use both new values.
        /// </summary>
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            if(configuration == null)
                Configuration = IO.Swagger.Client.Configuration.Default;
            else
                Configuration = configuration;
            
            // Runs on every call, whatever the argument, so a custom ExceptionFactory assigned
            // earlier is overwritten. Assign a custom factory after the last setConfig call if it
            // must stay in effect.
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       /// <summary>
       /// Gets the base path of the API client.
       /// </summary>
       /// <value>The base path</value>
       public String GetBasePath()
       {
           // Reads the live BaseUrl of the RestClient behind Configuration.ApiClient, so the
           // result reflects whichever client is configured when it is called. A null BaseUrl
           // makes ToString throw NullReferenceException.
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       /// <summary>
       /// Sets the base path of the API client.
       /// </summary>
       /// <value>The base path</value>
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      /// <summary>
      /// Gets or sets the configuration object
      /// </summary>
      /// <value>An instance of the Configuration</value>
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      /// <summary>
      /// Provides a factory method hook for the creation of exceptions.
      /// </summary>
      public IO.Swagger.Client.ExceptionFactory ExceptionFactory
      {
          // The value is validated on every read rather than on assignment. Every request path
          // reads this property, so a bad value surfaces at the first request instead of at the
          // setter.
          get
          {
              // A delegate combined with += from two factories has an invocation list of length 2
              // and is refused, because only one returned exception could be used. A single-target
              // delegate has length 1 and passes.
              if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
              {
                  // Raised from the getter. The synchronous methods therefore throw it straight to
                  // their caller, while the Async iterators meet it inside the completion lambda
                  // rather than in the iterator itself.
                  throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
              }
              // May be null. Every caller tests for null first and then skips error translation
              // entirely, deserializing whatever arrived.
              return _exceptionFactory;
          }
          // Accepts null, which turns off error translation for every later call; the multicast
          // check waits until the next read.
          set { _exceptionFactory = value; }
      }

#region Instance Headers
        /// <summary>
        /// Gets the default header.
        /// </summary>
        /// <returns>Dictionary of HTTP header</returns>
        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            // Returns a copy, so adding to or removing from the result leaves
            // Configuration.DefaultHeader unchanged. Use AddDefaultHeader to affect outgoing
            // requests.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        /// <summary>
        /// Add default header.
        /// </summary>
        /// <param name="key">Header field name.</param>
        /// <param name="value">Header field value.</param>
        /// <returns></returns>
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Headers added here reach every later request, because each request method starts its
            // header map as a copy of Configuration.DefaultHeader.
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// 친구요청 수락 친구요청 수락
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>DefaultResponse</returns>
        public DefaultResponse AcceptFriend (BodyfriendRequest bodyFriendRequest)
        {
             // Discards the status code and headers of the ApiResponse. Any ApiException from the
             // argument check or from ExceptionFactory propagates to the caller unchanged.
             ApiResponse<DefaultResponse> localVarResponse = AcceptFriendWithHttpInfo(bodyFriendRequest);
             // No status check happens here. An error status reaches this line only when
             // ExceptionFactory returned null for it, and Data is then whatever Deserialize
             // produced from that body.
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 친구요청 수락 친구요청 수락
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="bodyFriendRequest"></param>
/// <returns>DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.DefaultResponse> AcceptFriendAsync(IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator body, so nothing here runs, not even the request, until the caller's first
            // MoveNext. A null bodyFriendRequest therefore throws its ApiException from that
            // MoveNext, not from this call and not through the error callback. The caller must
            // keep advancing the enumerator for the result to be delivered.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The lambda only records the outcome into apiRunble. Parsing into the model and the
            // user callbacks happen in the loop below, in whatever code advances the enumerator.
            // The returned handle is kept so the loop can abort it.
            RestSharp.RestRequestAsyncHandle request = AcceptFriendWithHttpInfoAsync(bodyFriendRequest, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The operation name AcceptFriend is handed to the factory with the raw
                    // response. A non-null result marks the slot done with that error and leaves
                    // response null, so the loop takes the error branch.
                    if ((exception = ExceptionFactory("AcceptFriend", res)) != null)
                    {
                        apiRunble.isDone = true;
                        // The cast requires the factory to return an ApiException or a subclass.
                        // Any other Exception type makes this line throw InvalidCastException
                        // inside the completion lambda.
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only Completed and None mark the slot done. If the factory returned null and the
                // status is anything else, such as TimedOut or Error, isDone stays false and the
                // loop keeps yielding null.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    // isDone is assigned after response and error in program order, matching the
                    // loop, which tests isDone before reading them.
                    apiRunble.isDone = true;
                }
            });
            // Each MoveNext runs one pass. On success the caller sees null for every waiting pass,
            // then the model, then one more null, after which MoveNext returns false. Example: a
            // reply arriving between the third and fourth MoveNext gives Current values null,
            // null, null, model, null, and the sixth MoveNext returns false.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    // Prints Done. to standard output on every completion, success or failure,
                    // before the outcome is examined.
                    Console.WriteLine("Done.");
                    request.Abort();
                    // Clearing isRun ends the while loop at its next test, even though this pass
                    // still continues through the branches and yields below.
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        // Without an error callback the failure is silent: yield break makes
                        // MoveNext return false, and no model is ever yielded.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        IO.Swagger.V2.Models.DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse> localVarResponse = null;
                        try
                        {
                            // Deserialization runs here in the loop and uses
                            // Configuration.ApiClient as it is now, which is not necessarily the
                            // client that sent the request if Configuration was replaced
                            // meanwhile.
                            data = (IO.Swagger.V2.Models.DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            // ToDictionary throws ArgumentException if two response headers share
                            // a name, and that lands in the catch below like a parse failure. The
                            // status code is the enum value cast to int, so OK becomes 200.
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Any failure in the try becomes an ApiException with status 0 and the
                            // original message. break leaves the while loop, so the iterator ends
                            // without yielding the model.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The model is yielded before onCompleted runs, so the callback fires only
                        // when the caller advances the enumerator once more. A caller that stops
                        // after reading Current never gets the callback.
                        yield return localVarResponse.Data;
                        // After the callback, control falls through to the trailing yield return
                        // null, and the following MoveNext returns false because isRun is already
                        // false.
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Covers a slot marked done that holds neither an error nor a response; it
                        // is reported with status 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Reached on every waiting pass and once more after a successful yield. The error
                // paths leave through yield break or break before getting here.
                yield return null;
            }
        }
        /// <summary>
        /// 친구요청 수락 친구요청 수락
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle AcceptFriendWithHttpInfoAsync (IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->AcceptFriend");


            // Fixed path with no placeholders, so localVarPathParams stays empty; the request goes
            // out as PUT through CallApiAsync below.
            var localVarPath = "/friend/accept";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copies Configuration.DefaultHeader so the Accept and Authorization entries added
            // below stay local to this request. The copy uses the default string comparer, so keys
            // that differ only in case count as distinct.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            // Form, file and query collections stay empty for this endpoint but are still passed,
            // because CallApiAsync takes every collection as an argument.
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient chooses the Content-Type from the two candidates, with JSON listed first.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Uses Add, not the indexer. If the copied defaults already contain an Accept key, Add
            // throws ArgumentException before any request is sent; a null selection simply leaves
            // the header out.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                // bodyFriendRequest was null-checked above, so this branch serializes the model
                // through ApiClient.Serialize into the request body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Set with the indexer, so it replaces any Authorization entry copied from the
                // defaults. When GetApiKeyWithPrefix yields null or empty, the request keeps the
                // default Authorization value if there is one, or goes without it.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 친구요청 수락 친구요청 수락
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>ApiResponse of DefaultResponse</returns>
        public ApiResponse< DefaultResponse > AcceptFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->AcceptFriend");


            // Builds the same PUT /friend/accept request as AcceptFriendWithHttpInfoAsync, step
            // for step. Changes to headers, body or authentication must be made in both methods to
            // keep the synchronous and asynchronous paths identical.
            var localVarPath = "/friend/accept";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            // Stays null only until the body step below, which always assigns it for this
            // endpoint.
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The HttpStatusCode is cast to int, so NoContent gives 204. It is taken before
            // ExceptionFactory runs but is only used in the ApiResponse below.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees the raw response under the name AcceptFriend. Unlike the Async
                // path, whatever Exception type it returns is thrown as is, without a cast.
                Exception exception = ExceptionFactory("AcceptFriend", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // Reached only when no factory is set or it returned null. Headers become a
            // name-to-string dictionary, where duplicate header names make ToDictionary throw
            // ArgumentException, and the body is deserialized as DefaultResponse.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>DefaultResponse</returns>
        public DefaultResponse DeleteAcceptedFriend (BodyfriendRequest bodyFriendRequest)
        {
             // Unwraps Data from the PUT /friend/accepted call; status and headers are dropped,
             // and exceptions pass straight through.
             ApiResponse<DefaultResponse> localVarResponse = DeleteAcceptedFriendWithHttpInfo(bodyFriendRequest);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 친구요청 거절 친구요청 거절
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="bodyFriendRequest"></param>
/// <returns>DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.DefaultResponse> DeleteAcceptedFriendAsync(IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator around DeleteAcceptedFriendWithHttpInfoAsync. The request starts on the
            // first MoveNext, and the polling protocol matches AcceptFriendAsync: nulls while
            // waiting, then the model, then one null before finishing.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = DeleteAcceptedFriendWithHttpInfoAsync(bodyFriendRequest, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory receives the name DeleteAcceptedFriend, so a factory that builds
                    // messages from the operation name reports this call distinctly from the
                    // accept and reject calls.
                    if ((exception = ExceptionFactory("DeleteAcceptedFriend", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // ResponseStatus.None is the first member of the RestSharp enum. Accepting it
                // alongside Completed means a response whose status was never set is still handed
                // to deserialization.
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
                    // Abort is only reached after the lambda has run, because isDone is set
                    // nowhere else, so the handle's request has already delivered its response.
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        // onError receives the exact ApiException the factory produced, with its
                        // status code intact, unlike the parse-failure path below, which always
                        // reports status 0.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        IO.Swagger.V2.Models.DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse> localVarResponse = null;
                        try
                        {
                            // Parsed as DefaultResponse, the same model type the accept, reject
                            // and request calls return.
                            data = (IO.Swagger.V2.Models.DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // A body that cannot be parsed as DefaultResponse ends the iterator
                            // here, after reporting status 0 with the parser's message.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        // onCompleted gets the same object that was just exposed as Current.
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
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle DeleteAcceptedFriendWithHttpInfoAsync (IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->DeleteAcceptedFriend");


            // PUT to the fixed path /friend/accepted, which differs from the /friend/accept route
            // only in its final segment.
            var localVarPath = "/friend/accepted";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A fresh copy per call, so headers set on one request never carry over to the next.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                // The model is serialized by the same ApiClient that later sends it, so both steps
                // follow that client's settings.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>ApiResponse of DefaultResponse</returns>
        public ApiResponse< DefaultResponse > DeleteAcceptedFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->DeleteAcceptedFriend");


            // Same request build as DeleteAcceptedFriendWithHttpInfoAsync. Only the dispatch
            // differs: CallApi returns the response directly instead of a handle with a callback.
            var localVarPath = "/friend/accepted";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Whatever the factory builds for DeleteAcceptedFriend is thrown here, so callers
                // of DeleteAcceptedFriend see it directly.
                Exception exception = ExceptionFactory("DeleteAcceptedFriend", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // The ApiResponse pairs the status from the earlier cast with the parsed
            // DefaultResponse.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>DefaultResponse</returns>
        public DefaultResponse DeleteRequestedFriend (BodyfriendRequest bodyFriendRequest)
        {
             // Returns only Data from PUT /friend/requested; status and headers are dropped.
             ApiResponse<DefaultResponse> localVarResponse = DeleteRequestedFriendWithHttpInfo(bodyFriendRequest);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 친구요청 거절 친구요청 거절
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="bodyFriendRequest"></param>
/// <returns>DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.DefaultResponse> DeleteRequestedFriendAsync(IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Same protocol as the other Async iterators. Example: with both callbacks left null
            // and a successful reply, the result is only visible as Current after the MoveNext
            // that yields the model.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = DeleteRequestedFriendWithHttpInfoAsync(bodyFriendRequest, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees DeleteRequestedFriend, which separates this call from
                    // DeleteAcceptedFriend even though both send the same body type.
                    if ((exception = ExceptionFactory("DeleteRequestedFriend", res)) != null)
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
                        // yield break follows onError, so each error path reports at most once per
                        // iterator and never reaches the model branch.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        IO.Swagger.V2.Models.DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse> localVarResponse = null;
                        try
                        {
                            // The status and headers are read from the same stored response after
                            // parsing, so a parse failure skips them too.
                            data = (IO.Swagger.V2.Models.DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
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
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle DeleteRequestedFriendWithHttpInfoAsync (IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->DeleteRequestedFriend");


            // PUT to the fixed path /friend/requested. The body is the serialized
            // BodyfriendRequest under whichever content type ApiClient selects.
            var localVarPath = "/friend/requested";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same two content type candidates as every other request here, JSON first.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Only a non-empty key value is written, so an unset key leaves any default
                // Authorization header in place.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 친구요청 거절 친구요청 거절
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>ApiResponse of DefaultResponse</returns>
        public ApiResponse< DefaultResponse > DeleteRequestedFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->DeleteRequestedFriend");


            // Synchronous twin of DeleteRequestedFriendWithHttpInfoAsync, sending the identical
            // PUT through CallApi.
            var localVarPath = "/friend/requested";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The name DeleteRequestedFriend identifies this operation to the factory; a
                // returned exception stops the method before deserialization.
                Exception exception = ExceptionFactory("DeleteRequestedFriend", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // Deserializes into DefaultResponse only after the factory has passed the response.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 옮긴이 유저 검색 친구찾기 페이지에서 사용됩니다. 닉네임 완전 검색으로 특정 유저를 검색합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="nickname"></param>
        /// <returns>ResUserInfo</returns>
        public ResUserInfo FindFriendByName (string nickname)
        {
             // Returns the ResUserInfo for the exact nickname; status and headers are dropped.
             ApiResponse<ResUserInfo> localVarResponse = FindFriendByNameWithHttpInfo(nickname);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 옮긴이 유저 검색 친구찾기 페이지에서 사용됩니다. 닉네임 완전 검색으로 특정 유저를 검색합니다.
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="nickname"></param>
/// <returns>ResUserInfo</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.ResUserInfo> FindFriendByNameAsync(string nickname, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.ResUserInfo> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator wrapper for the nickname lookup. A null nickname throws ApiException 400
            // from the first MoveNext, before any request is made.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = FindFriendByNameWithHttpInfoAsync(nickname, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees FindFriendByName, so a status such as not found can be
                    // turned into an error for this lookup alone.
                    if ((exception = ExceptionFactory("FindFriendByName", res)) != null)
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
                        IO.Swagger.V2.Models.ResUserInfo data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.ResUserInfo> localVarResponse = null;
                        try
                        {
                            // Parsed as ResUserInfo rather than DefaultResponse. A body of another
                            // shape lands in the catch only if Deserialize throws for it.
                            data = (IO.Swagger.V2.Models.ResUserInfo) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.ResUserInfo));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.ResUserInfo>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // Yields the ResUserInfo for the nickname; onCompleted follows on the next
                        // MoveNext.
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
        /// 옮긴이 유저 검색 친구찾기 페이지에서 사용됩니다. 닉네임 완전 검색으로 특정 유저를 검색합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="nickname"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle FindFriendByNameWithHttpInfoAsync (string nickname, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'nickname' is set
            if (nickname == null)
                throw new ApiException(400, "Missing required parameter 'nickname' when calling FriendsApi->FindFriendByName");


            // Template path. {nickname} is filled from localVarPathParams by ApiClient, and the
            // request is a GET with no body, so localVarPostBody stays null.
            var localVarPath = "/friend/{nickname}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // A Content-Type is still selected and passed even though this GET carries no body.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The key nickname matches the {nickname} placeholder in the path. Only null was
            // refused above, so any other string goes into the map in the form ParameterToString
            // returns.
            if (nickname != null) localVarPathParams.Add("nickname", Configuration.ApiClient.ParameterToString(nickname)); // path parameter

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 옮긴이 유저 검색 친구찾기 페이지에서 사용됩니다. 닉네임 완전 검색으로 특정 유저를 검색합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="nickname"></param>
        /// <returns>ApiResponse of ResUserInfo</returns>
        public ApiResponse< ResUserInfo > FindFriendByNameWithHttpInfo (string nickname)
        {
            // verify the required parameter 'nickname' is set
            if (nickname == null)
                throw new ApiException(400, "Missing required parameter 'nickname' when calling FriendsApi->FindFriendByName");


            // Same GET /friend/{nickname} build as the asynchronous variant, dispatched
            // synchronously.
            var localVarPath = "/friend/{nickname}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (nickname != null) localVarPathParams.Add("nickname", Configuration.ApiClient.ParameterToString(nickname)); // path parameter

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees FindFriendByName with the raw response. If it returns null, the
                // body is deserialized as ResUserInfo whatever the status was.
                Exception exception = ExceptionFactory("FindFriendByName", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // The ApiResponse carries the ResUserInfo together with status and headers for callers
            // that need more than the model.
            return new ApiResponse<ResUserInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResUserInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResUserInfo)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 추천친구 조회 사용자 추천친구 조회(최대 20명)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx"></param>
        /// <returns>ResRecommendFriends</returns>
        public ResRecommendFriends GetRecommendFriends (int userIdx)
        {
             // Returns ResRecommendFriends for userIdx. A value of -1 throws ApiException 400
             // before any request is made.
             ApiResponse<ResRecommendFriends> localVarResponse = GetRecommendFriendsWithHttpInfo(userIdx);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 추천친구 조회 사용자 추천친구 조회(최대 20명)
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="userIdx"></param>
/// <returns>ResRecommendFriends</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.ResRecommendFriends> GetRecommendFriendsAsync(int userIdx, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.ResRecommendFriends> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator for recommended friends. The -1 check inside
            // GetRecommendFriendsWithHttpInfoAsync only runs on the first MoveNext, so the
            // exception surfaces there.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = GetRecommendFriendsWithHttpInfoAsync(userIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees GetRecommendFriends; a returned exception ends the iterator
                    // through onError with no model yielded.
                    if ((exception = ExceptionFactory("GetRecommendFriends", res)) != null)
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
                        IO.Swagger.V2.Models.ResRecommendFriends data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.ResRecommendFriends> localVarResponse = null;
                        try
                        {
                            // Parsed as ResRecommendFriends, the only model of that type among
                            // these endpoints.
                            data = (IO.Swagger.V2.Models.ResRecommendFriends) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.ResRecommendFriends));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.ResRecommendFriends>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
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
        /// 추천친구 조회 사용자 추천친구 조회(최대 20명)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle GetRecommendFriendsWithHttpInfoAsync (int userIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling FriendsApi->GetRecommendFriends");


            // Template with a {user_idx} placeholder; sent as GET without a body.
            var localVarPath = "/friend/recommended/user/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // An int has no null, so the check above refuses only -1. The values 0, -2 and every
            // other value are sent. Example: userIdx 42 adds the entry user_idx with
            // ParameterToString(42) as its value, and that fills the {user_idx} placeholder in the
            // path.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 추천친구 조회 사용자 추천친구 조회(최대 20명)
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="userIdx"></param>
        /// <returns>ApiResponse of ResRecommendFriends</returns>
        public ApiResponse< ResRecommendFriends > GetRecommendFriendsWithHttpInfo (int userIdx)
        {
            // verify the required parameter 'userIdx' is set
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling FriendsApi->GetRecommendFriends");


            // Synchronous twin of the async builder above; it produces the identical GET and
            // checks -1 the same way.
            var localVarPath = "/friend/recommended/user/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory receives GetRecommendFriends along with the response; any exception
                // it returns is thrown before parsing.
                Exception exception = ExceptionFactory("GetRecommendFriends", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // The body is deserialized as ResRecommendFriends and wrapped with its status and
            // headers.
            return new ApiResponse<ResRecommendFriends>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResRecommendFriends) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResRecommendFriends)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 친구요청 거부 친구요청 거부
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>DefaultResponse</returns>
        public DefaultResponse RejectFriend (BodyfriendRequest bodyFriendRequest)
        {
             // Returns Data of PUT /friend/reject; status and headers are dropped.
             ApiResponse<DefaultResponse> localVarResponse = RejectFriendWithHttpInfo(bodyFriendRequest);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 친구요청 거부 친구요청 거부
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="bodyFriendRequest"></param>
/// <returns>DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.DefaultResponse> RejectFriendAsync(IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator wrapper for the reject call, using the same polling protocol and callback
            // order as AcceptFriendAsync.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = RejectFriendWithHttpInfoAsync(bodyFriendRequest, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees RejectFriend, so its errors are labelled apart from the
                    // accept and delete calls that share the request model.
                    if ((exception = ExceptionFactory("RejectFriend", res)) != null)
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
                        IO.Swagger.V2.Models.DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse> localVarResponse = null;
                        try
                        {
                            data = (IO.Swagger.V2.Models.DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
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
        /// 친구요청 거부 친구요청 거부
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle RejectFriendWithHttpInfoAsync (IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->RejectFriend");


            // PUT to the fixed path /friend/reject, with the same body, header and authentication
            // rules as the accept request.
            var localVarPath = "/friend/reject";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 친구요청 거부 친구요청 거부
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>ApiResponse of DefaultResponse</returns>
        public ApiResponse< DefaultResponse > RejectFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->RejectFriend");


            // Same PUT /friend/reject build as RejectFriendWithHttpInfoAsync, returning the
            // response synchronously.
            var localVarPath = "/friend/reject";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The name RejectFriend goes to the factory, and any exception it returns is
                // thrown as is.
                Exception exception = ExceptionFactory("RejectFriend", localVarResponse);
                if (exception != null) throw exception;
            }
            
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
            
        }
#endregion Synchronous Operations
        /// <summary>
        /// 친구요청 전송 친구요청을 합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>DefaultResponse</returns>
        public DefaultResponse RequestFriend (BodyfriendRequest bodyFriendRequest)
        {
             // Returns Data of the POST to /friend/request; status and headers are dropped.
             ApiResponse<DefaultResponse> localVarResponse = RequestFriendWithHttpInfo(bodyFriendRequest);
             return localVarResponse.Data;
        }
#region Synchronous Operations
/// <summary>
/// 친구요청 전송 친구요청을 합니다.
/// </summary>
/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
/// <param name="bodyFriendRequest"></param>
/// <returns>DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.V2.Models.DefaultResponse> RequestFriendAsync(IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, IO.Swagger.Client.onCompleted<IO.Swagger.V2.Models.DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            // Iterator wrapper for sending a friend request; the POST only leaves when the caller
            // first advances the enumerator.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = RequestFriendWithHttpInfoAsync(bodyFriendRequest, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory sees RequestFriend for this POST, so rejections of a new request
                    // can be told apart from those of accept or reject.
                    if ((exception = ExceptionFactory("RequestFriend", res)) != null)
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
                        IO.Swagger.V2.Models.DefaultResponse data = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse> localVarResponse = null;
                        try
                        {
                            data = (IO.Swagger.V2.Models.DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.V2.Models.DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<IO.Swagger.V2.Models.DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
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
        /// 친구요청 전송 친구요청을 합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>RestSharp.RestRequestAsyncHandle</returns>
        public RestSharp.RestRequestAsyncHandle RequestFriendWithHttpInfoAsync (IO.Swagger.V2.Models.BodyfriendRequest bodyFriendRequest, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->RequestFriend");


            // The only POST among these seven endpoints. The path is fixed, and the body carries
            // the serialized BodyfriendRequest.
            var localVarPath = "/friend/request";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// 친구요청 전송 친구요청을 합니다.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyFriendRequest"></param>
        /// <returns>ApiResponse of DefaultResponse</returns>
        public ApiResponse< DefaultResponse > RequestFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest)
        {
            // verify the required parameter 'bodyFriendRequest' is set
            if (bodyFriendRequest == null)
                throw new ApiException(400, "Missing required parameter 'bodyFriendRequest' when calling FriendsApi->RequestFriend");


            // Synchronous twin of RequestFriendWithHttpInfoAsync, sending the POST through
            // CallApi.
            var localVarPath = "/friend/request";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (bodyFriendRequest != null && bodyFriendRequest.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyFriendRequest); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyFriendRequest; // byte array
            }

            // authentication (AccessToken) required
            // bearer required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The name RequestFriend goes to the factory, so callers of RequestFriend receive
                // its exception directly.
                Exception exception = ExceptionFactory("RequestFriend", localVarResponse);
                if (exception != null) throw exception;
            }
            
            // Returns status, headers and DefaultResponse together; RequestFriend keeps only the
            // DefaultResponse.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
            
        }
#endregion Synchronous Operations
    }
}
