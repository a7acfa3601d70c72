/*
 * Calls three V3 test endpoints that set a user's badge, materion or ticket amount. Each is a PUT
 * to /v3/cheat/badge, /v3/cheat/materion or /v3/cheat/ticket followed by /{amount}/to/{user_idx},
 * and each is answered with a DefaultResponse. Every operation has the same four-method chain. The
 * plain method returns only the data from its WithHttpInfo method. That method rejects -1
 * arguments, builds the headers and path parameters, calls Configuration.ApiClient synchronously,
 * and passes the response through ExceptionFactory before deserializing. The Async method starts
 * the same request through its WithHttpInfoAsync method and returns an enumerator that polls an
 * isAsyncModeRunble filled by the RestSharp callback. All three operations read the same
 * Configuration and ExceptionFactory.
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
    /// Cheats for testing (V3).
    /// </summary>
    public class V3cheatApi : IV3cheatApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Shared state between one request's callback and its enumerator. isDone flips to true
        /// once, isRun flips to false once, and error and response carry the outcome.
        /// </summary>
        public class isAsyncModeRunble<T>{
            public bool isDone = false;
            public bool isRun = true;
            public IO.Swagger.Client.ApiException error {get; set;}
            public T response {get; set;}
        }
        /// <summary>
        /// Starts as a factory that never reports an error. Both constructors overwrite it with
        /// Configuration.DefaultExceptionFactory through setConfig.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// BasePath is written to the object returned by Configuration.Default, because
        /// setConfig(null) chooses that default.
        /// </summary>
        public V3cheatApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        public V3cheatApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        /// <summary>
        /// The exception factory is reset on every call, even when a configuration is passed in, so
        /// a custom factory set earlier is lost.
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
       /// The URL comes from the RestClient of the current Configuration.ApiClient, so replacing
       /// the ApiClient changes the result.
       /// </summary>
       public String GetBasePath()
       {
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       /// <summary>
       /// Changes nothing; the request path is still combined with Configuration.ApiClient's URL.
       /// </summary>
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      /// <summary>
      /// Reading the property throws InvalidOperationException when the stored delegate has two or
      /// more invocation targets. A single handler or null is returned as is.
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
        /// <summary>
        /// The returned dictionary is a copy, so adding to it leaves requests unchanged.
        /// </summary>
        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        /// <summary>
        /// Writes into the Configuration's default headers, which every request method in this
        /// class copies, so the header applies to all later calls using that Configuration.
        /// </summary>
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// Sets the user's badges (V3).
        /// </summary>
        public DefaultResponse CheatBadgeAmount (int userIdx, int amount)
        {
             // Returns only the DefaultResponse body; any exception from
             // CheatBadgeAmountWithHttpInfo propagates to the caller.
             ApiResponse<DefaultResponse> localVarResponse = CheatBadgeAmountWithHttpInfo(userIdx, amount);
             return localVarResponse.Data;
        }
        /// <summary>
        /// The enumerator does no work until advanced. After the result is ready it yields the data
        /// once, then invokes callback only if it is advanced again.
        /// </summary>
        public System.Collections.Generic.IEnumerator<DefaultResponse> CheatBadgeAmountAsync(int userIdx, int amount, IO.Swagger.Client.onCompleted<DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The callback records the outcome and returns; it never calls the user's callback or
            // error delegate itself.
            RestSharp.RestRequestAsyncHandle request = CheatBadgeAmountWithHttpInfoAsync(userIdx, amount, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The operation name passed here lets the factory label its exception. A
                    // non-null result ends the request as an error.
                    if ((exception = ExceptionFactory("CheatBadgeAmount", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // A status outside Completed and None leaves isDone false, so the enumerator keeps
                // yielding null.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // Polling loop; it runs until the done branch below clears isRun or exits early.
            while(apiRunble.isRun == true)
            {
                // The branch is entered at most once, because it clears isRun before leaving.
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    // Aborts the already finished request handle before the result is processed.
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
                            // A body that cannot be turned into DefaultResponse throws here and is
                            // reported through the catch below.
                            data = (DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // Ends the loop after reporting the error, so no data is yielded and
                            // callback is skipped.
                            break;
                        }
                        // The data is the last non-null item this enumerator yields.
                        yield return localVarResponse.Data;
                        // Runs after the caller resumes from the yield above; the while condition
                        // is then false, so enumeration finishes.
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Covers a done state that has neither error nor response; the error
                        // delegate gets an ApiException with code 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // Yields null once per pass while the request is pending.
                yield return null;
            }
        }
        /// <summary>
        /// Returns the RestSharp handle right away. The callback gets the raw IRestResponse and
        /// does not go through ExceptionFactory or deserialization.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle CheatBadgeAmountWithHttpInfoAsync (int userIdx, int amount, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // Both ints use -1 to mean missing. userIdx is checked first, so with both at -1 the
            // message names userIdx.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatBadgeAmount");
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatBadgeAmount");

            // Both placeholders must be filled from localVarPathParams. The amount comes before
            // the user in the path.
            var localVarPath = "/v3/cheat/badge/{amount}/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Fresh copy of the default headers, so Accept and Authorization added below are not
            // stored back into the Configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            String[] localVarHttpHeaderContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // SelectHeaderContentType chooses between JSON and octet-stream; there is no body for
            // the content type to describe.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Dictionary.Add throws ArgumentException when the copied defaults already hold an
            // Accept key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Fills the {user_idx} placeholder. For a call with userIdx 7 and amount 300, this
            // entry holds ParameterToString(7).
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            // Fills the {amount} placeholder; with amount 300 the entry holds
            // ParameterToString(300). 0 and other negatives pass through, because only -1 is
            // rejected.
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Sent as PUT with no body; all data travels in the path.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocks until CallApi returns, then checks the factory, then deserializes. Returns status
        /// code, headers and DefaultResponse together.
        /// </summary>
        public ApiResponse< DefaultResponse > CheatBadgeAmountWithHttpInfo (int userIdx, int amount)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatBadgeAmount");
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatBadgeAmount");

            var localVarPath = "/v3/cheat/badge/{amount}/to/{user_idx}";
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
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // CallApi's result is cast to IRestResponse to read the status, headers and body.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // The factory runs before deserialization, so a response it rejects is thrown as its
            // exception and never parsed.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheatBadgeAmount", localVarResponse);
                if (exception != null) throw exception;
            }

            // Header names become dictionary keys; two headers with the same name make
            // ToDictionary throw.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }

        /// <summary>
        /// Sets the user's materion (V3).
        /// </summary>
        public DefaultResponse CheatMaterionAmount (int userIdx, int amount)
        {
             // Returns just the deserialized body from CheatMaterionAmountWithHttpInfo; exceptions
             // from that call are not caught here.
             ApiResponse<DefaultResponse> localVarResponse = CheatMaterionAmountWithHttpInfo(userIdx, amount);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Same polling pattern as CheatBadgeAmountAsync, but against the materion path and
        /// labelled CheatMaterionAmount for the factory.
        /// </summary>
        public System.Collections.Generic.IEnumerator<DefaultResponse> CheatMaterionAmountAsync(int userIdx, int amount, IO.Swagger.Client.onCompleted<DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The isAsyncModeRunble instance is captured by the lambda, so the callback and this
            // enumerator share it for the whole request.
            RestSharp.RestRequestAsyncHandle request = CheatMaterionAmountWithHttpInfoAsync(userIdx, amount, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory's result is cast to ApiException; a factory returning another
                    // exception type makes this cast throw inside the callback.
                    if ((exception = ExceptionFactory("CheatMaterionAmount", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only these two statuses count as success; a non-null error from the factory
                // already returned above.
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
                    // Aborting the handle and clearing isRun happen before the outcome is
                    // examined, so each of the three branches below ends the loop.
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
                            // Deserialization happens here, on the caller's side, after the
                            // enumerator has seen the response.
                            data = (DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // Exits the while loop after the error delegate runs, so the
                            // enumerator ends with no data item.
                            break;
                        }
                        // The caller receives the data before callback is called.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Sends a code 0 ApiException to the error delegate when the done state
                        // carries neither error nor response.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Non-blocking builder. It returns RestSharp's handle, and the raw response goes straight
        /// to the supplied callback.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle CheatMaterionAmountWithHttpInfoAsync (int userIdx, int amount, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatMaterionAmount");
            // Reached only when userIdx is valid; an amount of -1 is rejected before any request
            // is built.
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatMaterionAmount");

            // Same shape as the badge path, with materion as the segment, so both path parameters
            // are required.
            var localVarPath = "/v3/cheat/materion/{amount}/to/{user_idx}";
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
            // With amount 0 this entry holds ParameterToString(0), because only -1 is treated as
            // missing.
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // PUT with no body; the callback, if given, receives the response and handle from
            // ApiClient.CallApiAsync.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Synchronous form: it blocks in CallApi and throws whatever exception ExceptionFactory
        /// returns for the response.
        /// </summary>
        public ApiResponse< DefaultResponse > CheatMaterionAmountWithHttpInfo (int userIdx, int amount)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatMaterionAmount");
            // The checks run in order userIdx then amount; each rejection is an ApiException with
            // code 400.
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatMaterionAmount");

            // The {amount} and {user_idx} placeholders are filled from localVarPathParams.
            var localVarPath = "/v3/cheat/materion/{amount}/to/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copying keeps this request's Accept and Authorization entries out of
            // Configuration.DefaultHeader.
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
            // For userIdx 3 and amount 150, the two path entries map user_idx to
            // ParameterToString(3) and amount to ParameterToString(150).
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Blocking call; control returns here only once ApiClient.CallApi has a response.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // A null factory skips error mapping entirely, and every response is then
            // deserialized.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheatMaterionAmount", localVarResponse);
                if (exception != null) throw exception;
            }

            // The result pairs the numeric status with the headers and the parsed DefaultResponse.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }

        /// <summary>
        /// Sets the user's tickets (V3).
        /// </summary>
        public DefaultResponse CheatTicketAmount (int userIdx, int amount)
        {
             // Thin wrapper over CheatTicketAmountWithHttpInfo that discards status and headers.
             ApiResponse<DefaultResponse> localVarResponse = CheatTicketAmountWithHttpInfo(userIdx, amount);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Ticket version of the polling enumerator; the factory sees the name CheatTicketAmount.
        /// </summary>
        public System.Collections.Generic.IEnumerator<DefaultResponse> CheatTicketAmountAsync(int userIdx, int amount, IO.Swagger.Client.onCompleted<DefaultResponse> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The request leaves when this call runs, before the caller first advances the
            // enumerator.
            RestSharp.RestRequestAsyncHandle request = CheatTicketAmountWithHttpInfoAsync(userIdx, amount, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // An exception from the factory is stored with a null response, so the
                    // enumerator takes the error branch.
                    if ((exception = ExceptionFactory("CheatTicketAmount", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // error is cleared and response stored before isDone is set, so the enumerator
                // reads a complete outcome once it sees isDone.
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
                    // Writes Done. to the console each time a ticket request completes, before any
                    // result handling.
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
                            // A failure in Deserialize or in building the headers dictionary lands
                            // in the catch below.
                            data = (DefaultResponse) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(DefaultResponse));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<DefaultResponse>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            // The error delegate receives an ApiException with code 0 carrying the
                            // caught message, and the loop then ends.
                            break;
                        }
                        // Yields the parsed DefaultResponse; the next MoveNext invokes callback
                        // and ends enumeration.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        // Stops the enumerator after the error delegate receives the code 0
                        // no-response exception.
                        yield break;
                    }
                }
                // A pending ticket request makes each MoveNext return true with Current null.
                yield return null;
            }
        }
        /// <summary>
        /// Returns the handle immediately; nothing here waits for the server.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle CheatTicketAmountWithHttpInfoAsync (int userIdx, int amount, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatTicketAmount");
            // amount is validated after userIdx, so a call with only amount at -1 fails with the
            // amount message.
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatTicketAmount");

            // The ticket segment selects the operation; {amount} and {user_idx} are both filled
            // below.
            var localVarPath = "/v3/cheat/ticket/{amount}/to/{user_idx}";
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
            // Fills {amount}; with amount 25 the entry holds ParameterToString(25).
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // PUT without a body; ApiClient.CallApiAsync gets the path, headers and path
            // parameters and calls back with the raw response.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.PUT,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking version: sends the PUT, maps errors through ExceptionFactory, then parses a
        /// DefaultResponse.
        /// </summary>
        public ApiResponse< DefaultResponse > CheatTicketAmountWithHttpInfo (int userIdx, int amount)
        {
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling V3cheatApi->CheatTicketAmount");
            // A -1 amount throws before any header work or network call.
            if (amount == -1)
                throw new ApiException(400, "Missing required parameter 'amount' when calling V3cheatApi->CheatTicketAmount");

            // Built from the same template as the async builder, so both send identical requests.
            var localVarPath = "/v3/cheat/ticket/{amount}/to/{user_idx}";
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
            // For amount 25 and userIdx 9, the entries map amount to ParameterToString(25) and
            // user_idx to ParameterToString(9).
            if (amount != -1) localVarPathParams.Add("amount", Configuration.ApiClient.ParameterToString(amount)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // ApiClient.CallApi blocks here; its result is cast to IRestResponse.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            // The status code is read before the factory check and is only used in the returned
            // ApiResponse.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory decides from the raw response whether to throw; a null result lets
                // the response be parsed.
                Exception exception = ExceptionFactory("CheatTicketAmount", localVarResponse);
                if (exception != null) throw exception;
            }

            // Collects status, headers and body into one ApiResponse; the plain CheatTicketAmount
            // method keeps only the body.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }
    }
}
