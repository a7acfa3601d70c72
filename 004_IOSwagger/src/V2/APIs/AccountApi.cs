/*
 * Wraps two account endpoints: a GET that lists the users under an account index, returned as
 * ResUserList, and a POST that signs in with a serialized body, returned as ResAccount. Each
 * operation has four entry points. A plain call returns just the body; a WithHttpInfo call blocks
 * on Configuration.ApiClient.CallApi and wraps status, headers and body. A WithHttpInfoAsync call
 * starts the request and returns its handle, and an Async enumerator is stepped by the caller
 * until a callback-filled isAsyncModeRunble object reports the outcome. Configuration supplies the
 * client, default headers and API key, and ExceptionFactory decides which responses count as
 * errors.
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
    /// Sign-in accounts and the users under them.
    /// </summary>
    public class AccountApi : IAccountApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Flag object shared by one Async call and the response callback it registers. The
        /// callback records error or response and raises isDone; the enumerator polls isDone,
        /// handles the outcome once and lowers isRun. T is the raw IRestResponse in every use here.
        /// </summary>
        public class isAsyncModeRunble<T>{
            /// <summary>
            /// False until the callback records an outcome; each enumerator step yields null while
            /// it stays false.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Lowered by the enumerator after it handles the outcome, which ends its while loop.
            /// </summary>
            public bool isRun = true;
            /// <summary>
            /// Set only by the callback, from the ExceptionFactory result; the enumerator checks it
            /// before response.
            /// </summary>
            public IO.Swagger.Client.ApiException error {get; set;}
            /// <summary>
            /// Left null on the error path, so a done object with neither error nor response is
            /// reported as having no response.
            /// </summary>
            public T response {get; set;}
        }
        /// <summary>
        /// The initial factory returns null for every response, meaning no error; setConfig
        /// replaces it in each constructor.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        /// <summary>
        /// setConfig(null) installs Configuration.Default, and basePath is then written into that
        /// same object, so the change is made on whatever instance Default returned.
        /// </summary>
        public AccountApi(String basePath)
        {
            this.setConfig(null);
            Configuration.BasePath = basePath;
        }
        /// <summary>
        /// A null or omitted configuration falls back to Configuration.Default inside setConfig.
        /// </summary>
        public AccountApi(IO.Swagger.Client.Configuration configuration = null)
        {
            this.setConfig(configuration);
        }
#endregion
#region Instance configuration
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            if(configuration == null)
                Configuration = IO.Swagger.Client.Configuration.Default;
            else
                Configuration = configuration;
            // Resetting here means any call to setConfig also discards a factory assigned earlier
            // through the ExceptionFactory property.
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       /// <summary>
       /// Reads the RestClient base URL from Configuration.ApiClient, not from
       /// Configuration.BasePath.
       /// </summary>
       public String GetBasePath()
       {
           return (this.Configuration.ApiClient.RestClient.BaseUrl).ToString();
       }
       /// <summary>
       /// The body is empty, so the argument has no effect.
       /// </summary>
       [Obsolete ("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
       public void SetBasePath(String basePath)
       {
           // do nothing
       }
#endregion
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      /// <summary>
      /// Every request reads this getter. The setter accepts a multicast factory, so the failure
      /// shows up later: each call then throws InvalidOperationException at request time, not at
      /// assignment.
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
            // A copy is returned, so changing it does not affect the headers later requests start
            // from.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Writes into Configuration.DefaultHeader, which each request copies at the start of
            // header building.
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// The users under one account.
        /// </summary>
        public ResUserList GetUserList (int accountIdx)
        {
             // Calls GetUserListWithHttpInfo and returns only its Data. Status code and headers
             // are dropped, and every exception from the request or from ExceptionFactory reaches
             // the caller.
             ApiResponse<ResUserList> localVarResponse = GetUserListWithHttpInfo(accountIdx);
             return localVarResponse.Data;
        }
        /// <summary>
        /// This is an iterator method, so the request starts, and the accountIdx -1 check throws
        /// out of MoveNext, only on the first step. Later steps yield null until the callback
        /// reports. On success one ResUserList is yielded and onCompleted runs on the following
        /// step; on failure onError gets an ApiException and the sequence ends empty.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResUserList> GetUserListAsync(int accountIdx, IO.Swagger.Client.onCompleted<ResUserList> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The lambda runs when the response arrives and only records the outcome in apiRunble;
            // deserializing and the user callbacks happen in the enumerator.
            RestSharp.RestRequestAsyncHandle request = GetUserListWithHttpInfoAsync(accountIdx, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // The factory gets the operation name and the raw response. The cast requires
                    // a non-null result to be an ApiException and throws InvalidCastException
                    // otherwise.
                    if ((exception = ExceptionFactory("GetUserList", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // A response with any other ResponseStatus and no factory error leaves apiRunble
                // untouched, so the enumerator keeps yielding null.
                if(res.ResponseStatus == RestSharp.ResponseStatus.Completed || res.ResponseStatus == RestSharp.ResponseStatus.None)
                {
                    apiRunble.error = null;
                    apiRunble.response = res;
                    apiRunble.isDone = true;
                }
            });
            // isRun is cleared as soon as the outcome is seen, so at most one outcome is handled
            // and the loop ends on its next check.
            while(apiRunble.isRun == true)
            {
                if(apiRunble.isDone == true)
                {
                    Console.WriteLine("Done.");
                    // The handle is aborted after the outcome is recorded; the response object
                    // stays referenced by apiRunble for the steps below.
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        // onError is optional; without it an error ends the sequence with no sign
                        // to the caller.
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResUserList data = null;
                        IO.Swagger.Client.ApiResponse<ResUserList> localVarResponse = null;
                        try
                        {
                            // Deserialization runs here on the stepping thread, inside the try, so
                            // a malformed body is reported through onError.
                            data = (ResUserList) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResUserList));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            // ToDictionary throws ArgumentException when two headers share a name,
                            // and that also lands in the catch below.
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResUserList>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // Status code 0 marks a local failure. break exits the while loop, so
                            // nothing is yielded and onCompleted is skipped.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        // The yield comes first, so onCompleted runs only when the caller steps
                        // once more; the loop then ends because isRun is false.
                        yield return localVarResponse.Data;
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // Reached when isDone is true but neither error nor response is stored; it
                        // is reported with status code 0.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                yield return null;
            }
        }
        /// <summary>
        /// Builds the GET request and starts it through ApiClient.CallApiAsync, returning the
        /// handle. The response, including any error status, reaches only the callback, which may
        /// be null.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GetUserListWithHttpInfoAsync (int accountIdx, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // -1 is the missing marker for an int: accountIdx -1 throws ApiException 400 before
            // any request work, while 0 or any other value passes.
            if (accountIdx == -1)
                throw new ApiException(400, "Missing required parameter 'accountIdx' when calling AccountApi->GetUserList");

            var localVarPath = "/account/{account_idx}/users";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A per-request copy of the default headers, so the Accept and Authorization entries
            // added below never change Configuration.DefaultHeader.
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
            // A null selection leaves Accept out. Add throws ArgumentException if the copied
            // defaults already contain a key spelled exactly Accept.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // The key matches the {account_idx} placeholder in localVarPath; ParameterToString
            // supplies the value put there.
            if (accountIdx != -1) localVarPathParams.Add("account_idx", Configuration.ApiClient.ParameterToString(accountIdx)); // path parameter

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The indexer overwrites an Authorization entry copied from the defaults; a null
                // or empty key leaves the defaults as they were.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // No query, form, file or body values are sent. The cast expects CallApiAsync to
            // return a RestRequestAsyncHandle.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.GET,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Sends the same request as GetUserListWithHttpInfoAsync, but with ApiClient.CallApi,
        /// blocking until the response is back. The response is then checked by ExceptionFactory
        /// and wrapped with its status code and headers.
        /// </summary>
        public ApiResponse< ResUserList > GetUserListWithHttpInfo (int accountIdx)
        {
            if (accountIdx == -1)
                throw new ApiException(400, "Missing required parameter 'accountIdx' when calling AccountApi->GetUserList");

            var localVarPath = "/account/{account_idx}/users";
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

            if (accountIdx != -1) localVarPathParams.Add("account_idx", Configuration.ApiClient.ParameterToString(accountIdx)); // path parameter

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
                // A non-null factory result is thrown unchanged, so here it may be any exception
                // type, unlike the cast in the Async form.
                Exception exception = ExceptionFactory("GetUserList", localVarResponse);
                if (exception != null) throw exception;
            }

            // Deserialization runs only after the factory has accepted the response; duplicate
            // header names make ToDictionary throw ArgumentException to the caller.
            return new ApiResponse<ResUserList>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResUserList) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResUserList)));
        }

        /// <summary>
        /// Signs in with the platform session and returns the account and its token.
        /// </summary>
        public ResAccount CyletixAccountLogin (Bodynexon bodyCyletix)
        {
             // Calls CyletixAccountLoginWithHttpInfo and returns its Data; a null body throws
             // ApiException 400 before any request is sent.
             ApiResponse<ResAccount> localVarResponse = CyletixAccountLoginWithHttpInfo(bodyCyletix);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Polls the same way as GetUserListAsync. The null body check throws on the first step,
        /// and CyletixAccountLogin is the name given to ExceptionFactory.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResAccount> CyletixAccountLoginAsync(Bodynexon bodyCyletix, IO.Swagger.Client.onCompleted<ResAccount> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            RestSharp.RestRequestAsyncHandle request = CyletixAccountLoginWithHttpInfoAsync(bodyCyletix, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    if ((exception = ExceptionFactory("CyletixAccountLogin", res)) != null)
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
                        ResAccount data = null;
                        IO.Swagger.Client.ApiResponse<ResAccount> localVarResponse = null;
                        try
                        {
                            data = (ResAccount) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResAccount));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResAccount>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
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
        public RestSharp.RestRequestAsyncHandle CyletixAccountLoginWithHttpInfoAsync (Bodynexon bodyCyletix, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // The body is the only parameter; null marks it missing and fails with ApiException
            // 400.
            if (bodyCyletix == null)
                throw new ApiException(400, "Missing required parameter 'bodyCyletix' when calling AccountApi->CyletixAccountLogin");

            var localVarPath = "/account/login";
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

            // A non-null model body is turned into the request body by ApiClient.Serialize; the
            // object itself is passed on only when its runtime type is byte[].
            if (bodyCyletix != null && bodyCyletix.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyCyletix); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyCyletix; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Unlike GetUserList, this is a POST with a body and no path parameters; Authorization
            // is still attached when a key is configured.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking form of the login call: the same body handling, then the factory check and
        /// wrapping as in GetUserListWithHttpInfo.
        /// </summary>
        public ApiResponse< ResAccount > CyletixAccountLoginWithHttpInfo (Bodynexon bodyCyletix)
        {
            if (bodyCyletix == null)
                throw new ApiException(400, "Missing required parameter 'bodyCyletix' when calling AccountApi->CyletixAccountLogin");

            var localVarPath = "/account/login";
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

            if (bodyCyletix != null && bodyCyletix.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyCyletix); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyCyletix; // byte array
            }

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
                // The factory sees the name CyletixAccountLogin, and any non-null result is thrown
                // as is.
                Exception exception = ExceptionFactory("CyletixAccountLogin", localVarResponse);
                if (exception != null) throw exception;
            }

            // The body is deserialized as ResAccount only after the factory has accepted the
            // response.
            return new ApiResponse<ResAccount>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResAccount) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResAccount)));
        }
    }
}
