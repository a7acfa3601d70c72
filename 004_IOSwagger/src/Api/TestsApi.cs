/*
 * Sends PUT or POST requests to test-data endpoints under paths containing /tests/ and turns the
 * replies into model objects, using the ApiClient held by a Configuration. Each operation has four
 * forms. The plain method returns only the deserialized body. The blocking WithHttpInfo method
 * also returns the status code and headers. The WithHttpInfoAsync method returns a RestSharp
 * handle and reports through a callback. The Async enumerator is built on that handle and must be
 * stepped until it ends. All forms share the Configuration and ExceptionFactory that the
 * constructors install through setConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Linq;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class TestsApi : ITestsApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Does nothing; the base path is set through the configuration.
        /// </summary>
        [Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(String basePath)
        {
            // do nothing
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public IO.Swagger.Client.Configuration Configuration {get; set;}

       /// <summary>
        /// ExceptionFactory
        /// </summary>
        /// <value>An instance of the ExceptionFactory</value>
        public IO.Swagger.Client.ExceptionFactory ExceptionFactory
        {
            // Reading the property checks the stored delegate first. A delegate combined from two
            // handlers, for example a + b, has an invocation list of length 2 and makes this
            // getter throw. Null or a single handler is returned unchanged. Every request method
            // reads this property, so a multicast value makes each call fail at this point.
            get 
            {
                // The null test comes first so that GetInvocationList is never called on a missing
                // delegate.
                if( _exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set 
            {
                // The setter stores any value, including null or a multicast delegate; the check
                // only runs when the value is read back. A null value makes the request methods
                // skip their error check entirely.
                _exceptionFactory = value;
            }
        }

        /// <summary>
        /// Starts as a handler that returns null for every response, so it produces no exception.
        /// Both constructors replace it through setConfig before the object is returned.
        /// </summary>
        private IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Holds the state shared between a request's completion callback and the Async enumerator
        /// that polls it. The callback fills response or error and raises isDone. The enumerator
        /// checks isDone on each step and clears isRun to leave its loop. In every use here, T is
        /// the raw RestSharp response type.
        /// </summary>
        public class isAsyncModeRunble<T>
        {
            /// <summary>
            /// Holds the raw reply when the request finished without a factory-produced error; it
            /// is set back to null on the error path.
            /// </summary>
            public T response { get; set; }
            /// <summary>
            /// The exception produced by ExceptionFactory for this reply, or null when the reply
            /// was accepted.
            /// </summary>
            public IO.Swagger.Client.ApiException error { get; set; }
            /// <summary>
            /// Raised only by the completion callback; until it becomes true the enumerator does
            /// nothing but yield null.
            /// </summary>
            public bool isDone = false;
            /// <summary>
            /// Keeps the enumerator's while loop going; the enumerator clears it itself once it has
            /// handled the finished request.
            /// </summary>
            public bool isRun = true;
        }

        
        


        /// <summary>
        /// Initializes a new instance of the <see cref="TestsApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public TestsApi(IO.Swagger.Client.Configuration configuration = null)
        {
            // Passing null selects Configuration.Default. Either way, setConfig also resets the
            // exception factory to the default one.
            setConfig(configuration);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestsApi"/> class
        /// using the default Configuration object with the given base path
        /// </summary>
        /// <param name="basePath">The base path</param>
        public TestsApi(String basePath)
        {
            // Installs Configuration.Default first, so the next line has an object to write the
            // base path into.
            setConfig(null);
            // Writes the base path on the object returned by Configuration.Default, not on a copy
            // made here. Anything else holding that same object sees the new value.
            this.Configuration.BasePath = basePath;
            
        }

        /// <summary>
        /// Public, so the configuration can be replaced after construction. Every request reads
        /// Configuration when it is called, so the new object applies from the next request on.
        /// </summary>
        public void setConfig(IO.Swagger.Client.Configuration configuration = null)
        {
            if (configuration == null) // use the default one in Configuration
                this.Configuration = IO.Swagger.Client.Configuration.Default; 
            else
                this.Configuration = configuration;

            // Runs after the configuration is chosen and replaces whatever ExceptionFactory held
            // before, including a custom handler assigned earlier. A custom factory must therefore
            // be assigned again after each call to setConfig.
            this.ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // Reads the URL from the RestSharp client inside ApiClient rather than from
            // Configuration.BasePath; ToString turns the Uri into text.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets a copy of the default header.
        /// </summary>
        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            // Copies the entries into a new dictionary, so adding or removing keys on the result
            // leaves Configuration.DefaultHeader unchanged.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }

        /// <summary>
        /// Add default header.
        /// </summary>
        /// <param name="key">Header field name.</param>
        /// <param name="value">Header field value.</param>
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Forwards to the configuration, so the header joins the defaults that every later
            // request in this class copies into its own header set.
            this.Configuration.AddDefaultHeader(key, value);
        }


        /// <summary>
        /// 
        /// Preparing a friend acceptance request data to approve feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を行うための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>DefaultResponse</returns>
        public IO.Swagger.Model.DefaultResponse AcceptFriend (string uuid)
        {
            // Blocks until the PUT completes. Any exception from AcceptFriendWithHttpInfo, such as
            // the one for a null uuid or one returned by ExceptionFactory, passes straight to the
            // caller.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> localVarResponse = AcceptFriendWithHttpInfo(uuid);
            // Keeps only the deserialized body; the status code and headers from the ApiResponse
            // are dropped.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Preparing a friend acceptance request data to approve feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を行うための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>Enumerator yielding DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.DefaultResponse> AcceptFriendAsync (string uuid, onCompleted<IO.Swagger.Model.DefaultResponse> callback = null,onError error = null)
        {
            // State shared with the completion callback below. The callback writes isDone, error
            // and response; the enumerator reads those and is the only writer of isRun.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Iterator bodies run lazily, so the request starts only when the enumerator is first
            // advanced. A null uuid therefore throws from that first MoveNext, not from the call
            // to AcceptFriendAsync itself.
            var apiRunbleRouter = AcceptFriendWithHttpInfoAsync(uuid,(content,handle)=> {
                var response = content;
                // Reading ExceptionFactory here goes through the property getter, so a multicast
                // factory throws inside the callback. With a null factory the reply is treated as
                // error-free.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AcceptFriend", response) : null;

                // A non-null result means the factory rejected the reply. The error is recorded
                // and the response cleared, so the enumerator takes its error branch.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The factory's result must be an ApiException, because this cast throws
                    // InvalidCastException for any other exception type.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Only a ResponseStatus of Completed or None counts as a usable reply here.
                    // Only these two branches set isDone, so for any other status with no factory
                    // error the enumerator keeps yielding null.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // isDone is raised last in this branch, after response is stored, so the
                    // enumerator finds a filled response once it sees completion.
                    apiRunble.isDone = true;
                }
            }
            );
            // Each pass of this loop matches one MoveNext from the caller. Trace: while the reply
            // is pending, each step yields null. On the first step after isDone, the code prints
            // Done., aborts the handle and yields the body. The next step runs callback and yields
            // null. The step after that ends the enumeration.
            while(apiRunble.isRun)
            {
                // Checked once per step; nothing blocks here, and the wait is spread across the
                // caller's repeated steps.
                if(apiRunble.isDone)
                {
                    // Writes to standard output for every finished request, whatever the outcome.
                    System.Console.WriteLine("Done.");
                    // Called only after the callback has reported, on every outcome, so the handle
                    // is aborted once the reply is in.
                    apiRunbleRouter.Abort();
                    // Clearing isRun ends the while loop after the current pass, so this block
                    // runs at most once.
                    apiRunble.isRun = false;

                    // A factory error takes precedence: the error callback runs if one was
                    // supplied, and the enumerator ends without yielding any body.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        IO.Swagger.Model.DefaultResponse dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> apiOut = null;
                        // Deserializing and copying headers can throw. For example, ToDictionary
                        // throws ArgumentException when two headers share a name. Any such
                        // exception becomes an ApiException with code 0 and the same message.
                        try
                        {
                            // Parses the raw reply into DefaultResponse with the client's own
                            // deserializer, the same one AcceptFriendWithHttpInfo uses.
                            dataOut = (IO.Swagger.Model.DefaultResponse)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.DefaultResponse));
                            // Builds the ApiResponse in the same shape as the blocking method:
                            // integer status, headers keyed by name with their values turned into
                            // strings, and the parsed body.
                            apiOut = new ApiResponse<IO.Swagger.Model.DefaultResponse>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Code 0 is not an HTTP status; it marks a failure that happened here
                            // after the reply arrived.
                            if (error != null) error(new ApiException(0, e.Message));
                            // break leaves the while loop, so the enumerator finishes without
                            // yielding a body or calling callback.
                            break;
                        }

                        // The body becomes the enumerator's Current before the completion callback
                        // runs. A caller that stops stepping right after seeing the body never
                        // triggers callback.
                        yield return apiOut.Data;
                        // This is a type test on the delegate, which is false when callback is
                        // null, so the default argument skips the call.
                        if(callback is onCompleted<IO.Swagger.Model.DefaultResponse>)
                        {
                            // Runs on the step after the body was yielded. That step then falls
                            // through to the yield of null at the bottom of the loop before the
                            // enumerator ends.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Reached when isDone was raised with neither an error nor a reply stored;
                        // the caller gets a status-0 ApiException and no body.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Every pass that gets this far hands control back to the caller. Current is null
                // on these steps, so a null value means either still waiting or the trailing step
                // after the body.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Preparing a friend acceptance request data to approve feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を行うための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AcceptFriendWithHttpInfoAsync (string uuid, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AcceptFriend");
    
            // Relative path with a {uuid} placeholder. The value for it goes into
            // localVarPathParams under the same key, and ApiClient receives both.
            var localVarPath = "/friends/tests/requests/{uuid}/accept";
            
            // These collections mirror the ApiClient call signature. This operation fills only
            // path parameters and headers, leaving the query, form and file collections empty and
            // the body null.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copies the configured default headers, so adding Accept and Bearer below does not
            // alter Configuration.DefaultHeader.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Stays null because this PUT sends no body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient picks the Content-Type from the two candidates; the choice is passed along
            // even though this request has no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // The selection may return null, in which case the check below leaves the Accept
            // header out.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Add throws ArgumentException if the copied defaults already contain a key spelled
            // exactly Accept, so that header must not also be configured as a default.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always true here, because a null uuid was rejected at the top. ParameterToString
            // turns the value into text before it is stored.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Preparing a friend acceptance request data to approve feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を行うための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <returns>ApiResponse of DefaultResponse</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> AcceptFriendWithHttpInfo (string uuid)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AcceptFriend");
    
            // Same request setup as AcceptFriendWithHttpInfoAsync, but sent with the blocking
            // CallApi. Any change to the path, headers or content types has to be made in both
            // methods.
            var localVarPath = "/friends/tests/requests/{uuid}/accept";
            
            // Path parameters are built fresh for each call; only the uuid entry is added below.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied per call, so the request-specific headers added below never
            // reach the shared configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // No body: the accept operation carries its whole input in the path.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same two candidates as the async form, so both variants send a matching Content-Type
            // choice.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // A null selection suppresses the Accept header through the check on the next line.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Dictionary.Add rejects a duplicate key, so an Accept entry in the defaults makes
            // this line throw ArgumentException.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The null test cannot fail after the check at the top; the key matches the {uuid}
            // placeholder in localVarPath.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // The HttpStatusCode enum is cast to its numeric value, for example OK becomes 200,
            // before the factory looks at the reply.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // With a null factory no status check happens at all, and any reply, including an
            // error reply, is deserialized and returned.
            if(ExceptionFactory!=null)
            {
                // The operation name lets one factory tell the endpoints apart; a null result
                // means the reply is accepted.
                Exception exception = ExceptionFactory("AcceptFriend", localVarResponse);
                // The exception is thrown unchanged, whatever its type, unlike the Async form,
                // which casts it to ApiException.
                if (exception != null) throw exception;
            }

            // ToDictionary throws ArgumentException on duplicate header names. The deserializer's
            // result is cast to DefaultResponse, so a result of any other type throws
            // InvalidCastException.
            return new ApiResponse<IO.Swagger.Model.DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.DefaultResponse)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the coin operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>ResWallet</returns>
        public IO.Swagger.Model.ResWallet AddCoin (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // Blocks on AddCoinWithHttpInfo; null arguments and factory errors surface here as
            // exceptions.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> localVarResponse = AddCoinWithHttpInfo(uuid, bodyValue);
            // Returns only the ResWallet body and drops the status code and headers.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the coin operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Enumerator yielding ResWallet</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResWallet> AddCoinAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, onCompleted<IO.Swagger.Model.ResWallet> callback = null,onError error = null)
        {
            // Fresh state for this one request; it is not reused across calls to AddCoinAsync.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Deferred until the first MoveNext because this is an iterator, so the null checks on
            // uuid and bodyValue also fire only then.
            var apiRunbleRouter = AddCoinWithHttpInfoAsync(uuid,bodyValue,(content,handle)=> {
                var response = content;
                // The name AddCoin is passed to the factory so it can tell this reply apart from
                // the other operations.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddCoin", response) : null;

                // A factory result turns this reply into an error, and no body will be yielded for
                // it.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // Requires the factory to return an ApiException; any other exception type
                    // makes this cast throw inside the callback.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Reached only for a ResponseStatus of Completed or None; the stored reply is
                    // deserialized later, on the enumerator's side.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Completion is signalled after the response is stored, so the polling loop
                    // never sees isDone with an unset reply on this path.
                    apiRunble.isDone = true;
                }
            }
            );
            // Polls once per caller step: null while pending, then the ResWallet body, then one
            // more null after callback runs.
            while(apiRunble.isRun)
            {
                // Until the callback fires, this test fails and the pass goes straight to the
                // trailing yield of null.
                if(apiRunble.isDone)
                {
                    // Prints once per finished AddCoin request, on every outcome.
                    System.Console.WriteLine("Done.");
                    // The handle returned by AddCoinWithHttpInfoAsync is aborted once the callback
                    // has reported.
                    apiRunbleRouter.Abort();
                    // Ensures the loop stops after this pass whichever branch below runs.
                    apiRunble.isRun = false;

                    // The factory's error is forwarded to the error callback, and no ResWallet is
                    // produced.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Set inside the try; if it throws, these locals are never read.
                        IO.Swagger.Model.ResWallet dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> apiOut = null;
                        try
                        {
                            // Deserializes the raw reply into ResWallet with the configured
                            // ApiClient.
                            dataOut = (IO.Swagger.Model.ResWallet)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResWallet));
                            // ToDictionary throws ArgumentException if two response headers share
                            // a name; the catch below turns that into an error callback.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResWallet>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Wraps the caught message in a status-0 ApiException, so callers see
                            // deserialization problems through the same error delegate as server
                            // errors.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Exits the loop without the trailing yield, ending the enumeration
                            // immediately.
                            break;
                        }

                        // The ResWallet becomes Current; the completion callback runs only if the
                        // caller steps once more.
                        yield return apiOut.Data;
                        // False for a null callback, so passing no callback just skips this step.
                        if(callback is onCompleted<IO.Swagger.Model.ResWallet>)
                        {
                            // Receives the same object that was just yielded.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // With neither an error nor a reply stored, the error delegate gets a
                        // status-0 ApiException.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // A null yield lets the caller's scheduler resume this enumerator on a later step.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the coin operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddCoinWithHttpInfoAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddCoin");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddCoin");
    
            // Path with a {uuid} placeholder; the coin amount or other input travels in the JSON
            // body, not in the path.
            var localVarPath = "/users/tests/{uuid}/coin";
            
            // Gets one entry, uuid; query, form and file collections stay empty for this
            // operation.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // The copy keeps per-request headers out of Configuration.DefaultHeader.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Replaced below with the serialized body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // The Content-Type is chosen by ApiClient from the JSON and octet-stream candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // A null result here means the request goes out without an Accept header.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Adding Accept fails with ArgumentException if the defaults already hold that exact
            // key.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The null test always passes after the check at the top of the method.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Bodyvalue is a model class, so the test takes the first branch whenever bodyValue is
            // set.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // ApiClient.Serialize turns the model into the request body that CallApiAsync
                // sends with the PUT.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the coin operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <param name="bodyValue"></param> 
        /// <returns>ApiResponse of ResWallet</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> AddCoinWithHttpInfo (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddCoin");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddCoin");
    
            // The blocking twin of AddCoinWithHttpInfoAsync. It builds the same PUT to the coin
            // path, so changes to either setup must be made in both.
            var localVarPath = "/users/tests/{uuid}/coin";
            
            // The uuid is the only path value; the rest of the input is the body.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Request headers start from a copy of the defaults on every call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Assigned from the serialized bodyValue further down.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type candidates as the async form.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // Only JSON is offered for Accept.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A null selection leaves Accept unset; an existing Accept default makes the Add
            // throw.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Null was already rejected, so the uuid entry is always added.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // The first branch applies to any non-null Bodyvalue instance.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // Serialized by the same ApiClient that will send the request.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // The numeric status, for example 404 for NotFound, is captured before the factory
            // check.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // Skipped when ExceptionFactory is null, in which case every reply goes on to
            // deserialization.
            if(ExceptionFactory!=null)
            {
                // The factory sees the full raw reply and the operation name AddCoin.
                Exception exception = ExceptionFactory("AddCoin", localVarResponse);
                // Throws the factory's exception unchanged, so callers may see types other than
                // ApiException.
                if (exception != null) throw exception;
            }

            // Wraps status, headers and a ResWallet parsed from the reply; duplicate header names
            // make ToDictionary throw.
            return new ApiResponse<IO.Swagger.Model.ResWallet>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResWallet) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResWallet)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the API for adding game tickets.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyItemCode"></param>
        /// <returns>ResGameTickets</returns>
        public IO.Swagger.Model.ResGameTickets AddGameTicket (IO.Swagger.Model.Bodyitemcode bodyItemCode)
        {
            // Blocks on AddGameTicketWithHttpInfo and lets its exceptions propagate.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGameTickets> localVarResponse = AddGameTicketWithHttpInfo(bodyItemCode);
            // Returns just the ResGameTickets body.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the API for adding game tickets.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyItemCode"></param>
        /// <returns>Enumerator yielding ResGameTickets</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResGameTickets> AddGameTicketAsync (IO.Swagger.Model.Bodyitemcode bodyItemCode, onCompleted<IO.Swagger.Model.ResGameTickets> callback = null,onError error = null)
        {
            // Per-call state shared with the completion callback of this request.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // The POST is sent on the first MoveNext, and a null bodyItemCode throws there rather
            // than when AddGameTicketAsync is called.
            var apiRunbleRouter = AddGameTicketWithHttpInfoAsync(bodyItemCode,(content,handle)=> {
                var response = content;
                // The factory is asked about this reply under the name AddGameTicket.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddGameTicket", response) : null;

                // A non-null result routes the enumerator to its error branch.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The cast requires the factory to return an ApiException.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Taken for a ResponseStatus of Completed or None; other statuses with no
                    // factory error leave isDone false, so polling continues.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Raised after response is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Steps: null while waiting, then the ResGameTickets body, then null once more after
            // callback, then end.
            while(apiRunble.isRun)
            {
                // Remains false until the callback has stored a result.
                if(apiRunble.isDone)
                {
                    // Prints once per finished request.
                    System.Console.WriteLine("Done.");
                    // Aborts the handle from AddGameTicketWithHttpInfoAsync once the reply has
                    // been reported.
                    apiRunbleRouter.Abort();
                    // Guarantees this branch runs only once.
                    apiRunble.isRun = false;

                    // Errors from the factory go to the error delegate and end the enumeration.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Stay null if deserialization throws, but the catch leaves the loop
                        // before they are read.
                        IO.Swagger.Model.ResGameTickets dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGameTickets> apiOut = null;
                        try
                        {
                            // Deserializes the reply into ResGameTickets.
                            dataOut = (IO.Swagger.Model.ResGameTickets)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResGameTickets));
                            // Duplicate header names make ToDictionary throw, which the catch
                            // below reports.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResGameTickets>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Any deserialization or header failure reaches the caller as an
                            // ApiException with code 0.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Leaves the loop at once, skipping both the body and callback.
                            break;
                        }

                        // Yields the parsed tickets before callback runs.
                        yield return apiOut.Data;
                        // False when no callback was given.
                        if(callback is onCompleted<IO.Swagger.Model.ResGameTickets>)
                        {
                            // Invoked with the same ResGameTickets object the caller just
                            // received.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // The fallback when completion carried neither an error nor a reply.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Returns control to the caller between checks.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the API for adding game tickets.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyItemCode"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddGameTicketWithHttpInfoAsync (IO.Swagger.Model.Bodyitemcode bodyItemCode, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'bodyItemCode' is set
            if (bodyItemCode == null)    
                throw new ApiException(400, "Missing required parameter 'bodyItemCode' when calling TestsApi->AddGameTicket");
    
            // The only operation here without a path parameter; all input travels in the POST
            // body.
            var localVarPath = "/inventories/tests/tickets";
            
            // Stays empty and is still passed to ApiClient, matching its signature.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Request headers are a per-call copy of the defaults.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Filled with the serialized item-code body below.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient chooses between JSON and octet-stream.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON is the only Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Skips Accept when the selection is null; a duplicate Accept default makes the Add
            // throw.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // A non-null Bodyitemcode always takes the serialize branch.
            if (bodyItemCode != null && bodyItemCode.GetType() != typeof(byte[]))
            {
                // The serialized model becomes the body of the POST.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyItemCode); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyItemCode; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the API for adding game tickets.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="bodyItemCode"></param> 
        /// <returns>ApiResponse of ResGameTickets</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGameTickets> AddGameTicketWithHttpInfo (IO.Swagger.Model.Bodyitemcode bodyItemCode)
        {
            // verify the required parameter 'bodyItemCode' is set
            if (bodyItemCode == null)    
                throw new ApiException(400, "Missing required parameter 'bodyItemCode' when calling TestsApi->AddGameTicket");
    
            // Same POST setup as AddGameTicketWithHttpInfoAsync, sent with the blocking CallApi
            // instead of a handle.
            var localVarPath = "/inventories/tests/tickets";
            
            // Empty, because this endpoint's path has no placeholders.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A fresh copy of the defaults, so the Accept and Bearer entries stay local to this
            // call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Replaced below by the serialized bodyItemCode.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same candidate Content-Types as every other operation in this class.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // ApiClient chooses from a single JSON candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Dictionary.Add throws if Accept is already among the copied defaults.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Serializes whenever bodyItemCode is a Bodyitemcode instance, which is every case
            // after the null check at the top.
            if (bodyItemCode != null && bodyItemCode.GetType() != typeof(byte[]))
            {
                // ApiClient.Serialize produces the POST body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyItemCode); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyItemCode; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Status captured as an integer, for example 201 for Created.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // No factory means no error check, and the body is deserialized whatever the status.
            if(ExceptionFactory!=null)
            {
                // Reports under the name AddGameTicket.
                Exception exception = ExceptionFactory("AddGameTicket", localVarResponse);
                // Thrown unchanged; any exception type is possible here.
                if (exception != null) throw exception;
            }

            // Status, headers and the ResGameTickets body; header names must be unique for
            // ToDictionary.
            return new ApiResponse<IO.Swagger.Model.ResGameTickets>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResGameTickets) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResGameTickets)));
            
        }

        /// <summary>
        /// 
        /// Prepare gift data to be used for feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  機能テストに使用するギフト情報を用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyGift"></param>
        /// <returns>ResGiftbox</returns>
        public IO.Swagger.Model.ResGiftbox AddGift (string uuid, IO.Swagger.Model.Bodygift bodyGift)
        {
            // Synchronous call to AddGiftWithHttpInfo; its exceptions reach the caller unchanged.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGiftbox> localVarResponse = AddGiftWithHttpInfo(uuid, bodyGift);
            // Only the ResGiftbox body is returned.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare gift data to be used for feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  機能テストに使用するギフト情報を用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyGift"></param>
        /// <returns>Enumerator yielding ResGiftbox</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResGiftbox> AddGiftAsync (string uuid, IO.Swagger.Model.Bodygift bodyGift, onCompleted<IO.Swagger.Model.ResGiftbox> callback = null,onError error = null)
        {
            // One state object per enumerator, so running several gift requests at once does not
            // share flags.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Because this is an iterator, the POST and the uuid and bodyGift null checks run on
            // the first MoveNext.
            var apiRunbleRouter = AddGiftWithHttpInfoAsync(uuid,bodyGift,(content,handle)=> {
                var response = content;
                // The factory receives the name AddGift and the raw reply.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddGift", response) : null;

                // A factory result makes this reply an error.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The factory must return an ApiException for this cast to succeed.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Reached for a ResponseStatus of Completed or None only.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Completion is flagged after response is set.
                    apiRunble.isDone = true;
                }
            }
            );
            // Sequence of values: null while waiting, the ResGiftbox body, one null after
            // callback, then the end.
            while(apiRunble.isRun)
            {
                // The wait is spread across caller steps; no thread blocks here.
                if(apiRunble.isDone)
                {
                    // Console output for each finished gift request.
                    System.Console.WriteLine("Done.");
                    // Aborts the handle from AddGiftWithHttpInfoAsync after completion.
                    apiRunbleRouter.Abort();
                    // The loop stops after this pass.
                    apiRunble.isRun = false;

                    // A factory error is passed to the error delegate, and no body is yielded.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Locals read only when the try succeeds.
                        IO.Swagger.Model.ResGiftbox dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGiftbox> apiOut = null;
                        try
                        {
                            // Parses the reply into ResGiftbox.
                            dataOut = (IO.Swagger.Model.ResGiftbox)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResGiftbox));
                            // ToDictionary fails on duplicate header names, which lands in the
                            // catch.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResGiftbox>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Such failures become a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Ends the enumeration without a body or completion callback.
                            break;
                        }

                        // The gift box data is Current before callback runs.
                        yield return apiOut.Data;
                        // The type test is false for a null callback.
                        if(callback is onCompleted<IO.Swagger.Model.ResGiftbox>)
                        {
                            // Gets the same ResGiftbox that was yielded.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Neither an error nor a reply was stored when completion was signalled.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Yields null to hand control back until the next step.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare gift data to be used for feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  機能テストに使用するギフト情報を用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyGift"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddGiftWithHttpInfoAsync (string uuid, IO.Swagger.Model.Bodygift bodyGift, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddGift");
            // verify the required parameter 'bodyGift' is set
            if (bodyGift == null)    
                throw new ApiException(400, "Missing required parameter 'bodyGift' when calling TestsApi->AddGift");
    
            // Path with a {uuid} placeholder; the gift content goes in the POST body.
            var localVarPath = "/giftboxes/tests/{uuid}";
            
            // Gets only the uuid entry.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Headers for this request start as a copy of the defaults.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Set to the serialized bodyGift below.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient chooses the Content-Type from the two candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON is the only Accept option offered.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // The Accept entry is skipped when the selection is null and throws on a duplicate
            // default.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always runs, since a null uuid threw earlier.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // A Bodygift instance always takes the serialize branch.
            if (bodyGift != null && bodyGift.GetType() != typeof(byte[]))
            {
                // The serialized gift becomes the POST body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGift); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGift; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare gift data to be used for feature testing.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  機能テストに使用するギフト情報を用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <param name="bodyGift"></param> 
        /// <returns>ApiResponse of ResGiftbox</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResGiftbox> AddGiftWithHttpInfo (string uuid, IO.Swagger.Model.Bodygift bodyGift)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddGift");
            // verify the required parameter 'bodyGift' is set
            if (bodyGift == null)    
                throw new ApiException(400, "Missing required parameter 'bodyGift' when calling TestsApi->AddGift");
    
            // Blocking twin of AddGiftWithHttpInfoAsync with the same path, headers and body
            // handling.
            var localVarPath = "/giftboxes/tests/{uuid}";
            
            // Holds the uuid for the {uuid} placeholder.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A per-call header copy keeps the defaults unchanged.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Filled with the serialized gift further down.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type choice as the async form.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // Only JSON is offered for Accept.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A duplicate Accept key in the defaults makes this Add throw.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The key matches the placeholder name in localVarPath.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Taken for every non-null Bodygift.
            if (bodyGift != null && bodyGift.GetType() != typeof(byte[]))
            {
                // ApiClient serializes the gift model for the POST.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGift); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGift; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Numeric status, for example 400 for BadRequest.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // Without a factory, no error check is made.
            if(ExceptionFactory!=null)
            {
                // The factory sees the reply under the name AddGift.
                Exception exception = ExceptionFactory("AddGift", localVarResponse);
                // Thrown unchanged, whatever the exception type.
                if (exception != null) throw exception;
            }

            // Builds status, headers and ResGiftbox; duplicate header names make ToDictionary
            // throw.
            return new ApiResponse<IO.Swagger.Model.ResGiftbox>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResGiftbox) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResGiftbox)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the medal operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyMedal"></param>
        /// <returns>ResWallet</returns>
        public IO.Swagger.Model.ResWallet AddMedal (string uuid, IO.Swagger.Model.Bodymedal bodyMedal)
        {
            // Blocks on AddMedalWithHttpInfo; exceptions propagate.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> localVarResponse = AddMedalWithHttpInfo(uuid, bodyMedal);
            // Discards the status code and headers, keeping the ResWallet.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the medal operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyMedal"></param>
        /// <returns>Enumerator yielding ResWallet</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResWallet> AddMedalAsync (string uuid, IO.Swagger.Model.Bodymedal bodyMedal, onCompleted<IO.Swagger.Model.ResWallet> callback = null,onError error = null)
        {
            // Per-request state polled by the loop below.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Sent on first MoveNext; the uuid and bodyMedal null checks throw there.
            var apiRunbleRouter = AddMedalWithHttpInfoAsync(uuid,bodyMedal,(content,handle)=> {
                var response = content;
                // Reported to the factory as AddMedal.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddMedal", response) : null;

                // A non-null result marks the reply as an error.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The cast requires an ApiException from the factory.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Only a ResponseStatus of Completed or None stores the reply.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Set after response so the loop reads a filled reply.
                    apiRunble.isDone = true;
                }
            }
            );
            // Trace: null per pending step, then the ResWallet, then null after callback, then the
            // end.
            while(apiRunble.isRun)
            {
                // Nothing is processed until the callback sets the flag.
                if(apiRunble.isDone)
                {
                    // Printed once per finished medal request.
                    System.Console.WriteLine("Done.");
                    // Aborts the AddMedalWithHttpInfoAsync handle after completion.
                    apiRunbleRouter.Abort();
                    // Stops the loop after this pass.
                    apiRunble.isRun = false;

                    // A factory error goes to the error delegate, and the enumeration ends.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Only read when deserialization succeeds.
                        IO.Swagger.Model.ResWallet dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> apiOut = null;
                        try
                        {
                            // Parses the reply into ResWallet, the same type AddCoin and AddRuby
                            // return.
                            dataOut = (IO.Swagger.Model.ResWallet)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResWallet));
                            // Duplicate header names throw in ToDictionary and are caught below.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResWallet>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Reported as a status-0 ApiException carrying the original message.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Exits without a body or completion callback.
                            break;
                        }

                        // The wallet is yielded before callback runs.
                        yield return apiOut.Data;
                        // Skips the call when no callback was passed.
                        if(callback is onCompleted<IO.Swagger.Model.ResWallet>)
                        {
                            // Receives the yielded ResWallet.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Completion with no stored error or reply produces this status-0 error.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Control returns to the caller between checks.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the medal operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyMedal"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddMedalWithHttpInfoAsync (string uuid, IO.Swagger.Model.Bodymedal bodyMedal, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddMedal");
            // verify the required parameter 'bodyMedal' is set
            if (bodyMedal == null)    
                throw new ApiException(400, "Missing required parameter 'bodyMedal' when calling TestsApi->AddMedal");
    
            // Path with a {uuid} placeholder; the medal data travels in the PUT body.
            var localVarPath = "/users/tests/{uuid}/medal";
            
            // One entry, uuid, added below.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copy of the defaults for this request only.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Set to the serialized bodyMedal.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Content-Type chosen by ApiClient.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON is the only Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A null selection omits Accept, and a duplicate Accept default throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always added, since a null uuid was rejected earlier.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Always true for a Bodymedal instance.
            if (bodyMedal != null && bodyMedal.GetType() != typeof(byte[]))
            {
                // Serialized medal model for the PUT body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyMedal); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyMedal; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the medal operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <param name="bodyMedal"></param> 
        /// <returns>ApiResponse of ResWallet</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> AddMedalWithHttpInfo (string uuid, IO.Swagger.Model.Bodymedal bodyMedal)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddMedal");
            // verify the required parameter 'bodyMedal' is set
            if (bodyMedal == null)    
                throw new ApiException(400, "Missing required parameter 'bodyMedal' when calling TestsApi->AddMedal");
    
            // Same PUT as AddMedalWithHttpInfoAsync, sent synchronously.
            var localVarPath = "/users/tests/{uuid}/medal";
            
            // Receives the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Becomes the serialized medal body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Matches the async form's Content-Type choice.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // Single JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Add throws on a duplicate Accept key in the defaults.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The key matches {uuid} in the path.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // A non-null Bodymedal goes to the serializer.
            if (bodyMedal != null && bodyMedal.GetType() != typeof(byte[]))
            {
                // ApiClient produces the PUT body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyMedal); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyMedal; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Integer status, for example 200 for OK.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // A null factory skips the error check entirely.
            if(ExceptionFactory!=null)
            {
                // The factory receives the reply and the name AddMedal.
                Exception exception = ExceptionFactory("AddMedal", localVarResponse);
                // The factory's exception propagates unchanged.
                if (exception != null) throw exception;
            }

            // Builds status, headers and ResWallet; header names must be unique.
            return new ApiResponse<IO.Swagger.Model.ResWallet>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResWallet) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResWallet)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the Ruby operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>ResWallet</returns>
        public IO.Swagger.Model.ResWallet AddRuby (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // Blocks on AddRubyWithHttpInfo.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> localVarResponse = AddRubyWithHttpInfo(uuid, bodyValue);
            // Keeps only the ResWallet body.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the Ruby operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Enumerator yielding ResWallet</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResWallet> AddRubyAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, onCompleted<IO.Swagger.Model.ResWallet> callback = null,onError error = null)
        {
            // State for one ruby request.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Sent on first MoveNext; the uuid and bodyValue checks throw then.
            var apiRunbleRouter = AddRubyWithHttpInfoAsync(uuid,bodyValue,(content,handle)=> {
                var response = content;
                // The name AddRuby identifies this reply to the factory.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddRuby", response) : null;

                // Any factory result ends this request as an error.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // Requires an ApiException from the factory.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Completed or None are the only statuses that store a reply.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Flag raised after the reply is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Steps: null while pending, the ResWallet, null after callback, end.
            while(apiRunble.isRun)
            {
                // False until the callback runs.
                if(apiRunble.isDone)
                {
                    // Printed for each finished ruby request.
                    System.Console.WriteLine("Done.");
                    // The AddRubyWithHttpInfoAsync handle is aborted after completion.
                    apiRunbleRouter.Abort();
                    // Makes this the last pass of the loop.
                    apiRunble.isRun = false;

                    // The factory error is forwarded, and no body follows.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Used only on the success path.
                        IO.Swagger.Model.ResWallet dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> apiOut = null;
                        try
                        {
                            // Deserializes into ResWallet.
                            dataOut = (IO.Swagger.Model.ResWallet)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResWallet));
                            // Header name clashes throw from ToDictionary and are caught below.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResWallet>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Turned into a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Ends the enumerator early.
                            break;
                        }

                        // The wallet is yielded first; callback follows only on the next step.
                        yield return apiOut.Data;
                        // A null callback fails this test.
                        if(callback is onCompleted<IO.Swagger.Model.ResWallet>)
                        {
                            // Same object as the one yielded.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // No error and no reply was stored, so a generic status-0 error is
                        // reported.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Hands control back to the caller.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the Ruby operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddRubyWithHttpInfoAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddRuby");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddRuby");
    
            // Path with a {uuid} placeholder; the amount or other input is in the body.
            var localVarPath = "/users/tests/{uuid}/ruby";
            
            // Gets the uuid entry.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Filled with the serialized bodyValue.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Content-Type picked from the two candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON is the Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Accept is omitted on a null selection; a duplicate default throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always runs after the null check at the top.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Bodyvalue instances take the serialize branch.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // ApiClient serializes the same Bodyvalue model that AddCoin and AddTicket send.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the Ruby operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <param name="bodyValue"></param> 
        /// <returns>ApiResponse of ResWallet</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> AddRubyWithHttpInfo (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddRuby");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddRuby");
    
            // Blocking counterpart of AddRubyWithHttpInfoAsync; keep the two setups in step.
            var localVarPath = "/users/tests/{uuid}/ruby";
            
            // Holds the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Header copy local to this call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Becomes the serialized body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type choice as the async form.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // Single JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A duplicate Accept key in the defaults throws here.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Matches the {uuid} placeholder.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Serializes any non-null Bodyvalue.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // Produces the PUT body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // The status enum is cast to an int.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // Without a factory, no check is made.
            if(ExceptionFactory!=null)
            {
                // Reported as AddRuby.
                Exception exception = ExceptionFactory("AddRuby", localVarResponse);
                // Rethrown as returned by the factory.
                if (exception != null) throw exception;
            }

            // ResWallet plus status and headers; duplicate header names throw.
            return new ApiResponse<IO.Swagger.Model.ResWallet>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResWallet) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResWallet)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the ticket operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>ResWallet</returns>
        public IO.Swagger.Model.ResWallet AddTicket (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // Blocks on AddTicketWithHttpInfo.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> localVarResponse = AddTicketWithHttpInfo(uuid, bodyValue);
            // Returns the ResWallet alone.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the ticket operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Enumerator yielding ResWallet</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResWallet> AddTicketAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, onCompleted<IO.Swagger.Model.ResWallet> callback = null,onError error = null)
        {
            // State for this ticket request only.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Deferred to first MoveNext along with its null checks.
            var apiRunbleRouter = AddTicketWithHttpInfoAsync(uuid,bodyValue,(content,handle)=> {
                var response = content;
                // The name AddTicket goes to the factory.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddTicket", response) : null;

                // A factory result is treated as failure.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The cast demands an ApiException.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Success path for Completed or None statuses.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Completion is signalled after the reply is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Null per waiting step, then the ResWallet, then one null, then the end.
            while(apiRunble.isRun)
            {
                // Waits on the callback's flag.
                if(apiRunble.isDone)
                {
                    // Printed once per finished ticket request.
                    System.Console.WriteLine("Done.");
                    // Aborts the AddTicketWithHttpInfoAsync handle.
                    apiRunbleRouter.Abort();
                    // Ends the loop after this pass.
                    apiRunble.isRun = false;

                    // Error path: delegate call, then the end.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Read only after a successful parse.
                        IO.Swagger.Model.ResWallet dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> apiOut = null;
                        try
                        {
                            // Parses into ResWallet.
                            dataOut = (IO.Swagger.Model.ResWallet)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResWallet));
                            // Duplicate header names throw and are reported below.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResWallet>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Reported as a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // No body and no callback on this path.
                            break;
                        }

                        // The body comes before callback.
                        yield return apiOut.Data;
                        // Skipped when the callback is null.
                        if(callback is onCompleted<IO.Swagger.Model.ResWallet>)
                        {
                            // Receives the yielded wallet.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Reports a status-0 error when completion carried nothing.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Resumes on the caller's next step.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the ticket operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddTicketWithHttpInfoAsync (string uuid, IO.Swagger.Model.Bodyvalue bodyValue, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddTicket");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddTicket");
    
            // Path with a {uuid} placeholder; the ticket input goes in the PUT body.
            var localVarPath = "/users/tests/{uuid}/ticket";
            
            // Receives the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Header copy for this call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Filled with the serialized bodyValue.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient chooses the Content-Type.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON is the only Accept option.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Null skips Accept; a duplicate key throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always added here.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Bodyvalue instances are serialized.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // Becomes the PUT body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the ticket operation API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <param name="bodyValue"></param> 
        /// <returns>ApiResponse of ResWallet</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResWallet> AddTicketWithHttpInfo (string uuid, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->AddTicket");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddTicket");
    
            // Synchronous form of the ticket PUT, with the same setup as the async version.
            var localVarPath = "/users/tests/{uuid}/ticket";
            
            // Holds the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Becomes the serialized body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Throws on a duplicate Accept default.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Fills the {uuid} placeholder key.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // A non-null Bodyvalue is serialized.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // ApiClient builds the body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Numeric status code.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // A null factory skips the check.
            if(ExceptionFactory!=null)
            {
                // Reported as AddTicket.
                Exception exception = ExceptionFactory("AddTicket", localVarResponse);
                // Rethrown unchanged.
                if (exception != null) throw exception;
            }

            // Status, headers and ResWallet; header names must be unique.
            return new ApiResponse<IO.Swagger.Model.ResWallet>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResWallet) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResWallet)));
            
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the experience value application API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="racecode"></param>
        /// <param name="bodyValue"></param>
        /// <returns>ResPrivateUserInfo</returns>
        public IO.Swagger.Model.ResPrivateUserInfo AddUserExp (string racecode, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // Blocks on AddUserExpWithHttpInfo, passing racecode rather than a uuid.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResPrivateUserInfo> localVarResponse = AddUserExpWithHttpInfo(racecode, bodyValue);
            // Returns only the ResPrivateUserInfo body.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare test data to use in the experience value application API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="racecode"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Enumerator yielding ResPrivateUserInfo</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResPrivateUserInfo> AddUserExpAsync (string racecode, IO.Swagger.Model.Bodyvalue bodyValue, onCompleted<IO.Swagger.Model.ResPrivateUserInfo> callback = null,onError error = null)
        {
            // State for one experience request.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Sent on first MoveNext; the racecode and bodyValue null checks throw there.
            var apiRunbleRouter = AddUserExpWithHttpInfoAsync(racecode,bodyValue,(content,handle)=> {
                var response = content;
                // The factory sees this reply as AddUserExp.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("AddUserExp", response) : null;

                // A factory result becomes the error.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // Requires an ApiException from the factory.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Completed or None replies are stored.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Flagged after the reply is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Null while waiting, then the ResPrivateUserInfo, then one null, then the end.
            while(apiRunble.isRun)
            {
                // Waits for the callback's flag.
                if(apiRunble.isDone)
                {
                    // Printed per finished request.
                    System.Console.WriteLine("Done.");
                    // Aborts the AddUserExpWithHttpInfoAsync handle.
                    apiRunbleRouter.Abort();
                    // Last pass of the loop.
                    apiRunble.isRun = false;

                    // A factory error ends the enumeration.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Read only on success.
                        IO.Swagger.Model.ResPrivateUserInfo dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResPrivateUserInfo> apiOut = null;
                        try
                        {
                            // Parses the reply into ResPrivateUserInfo, unlike the
                            // wallet-returning operations.
                            dataOut = (IO.Swagger.Model.ResPrivateUserInfo)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResPrivateUserInfo));
                            // Duplicate header names throw in ToDictionary.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResPrivateUserInfo>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Wrapped as a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Ends without a body.
                            break;
                        }

                        // The user info is yielded before callback.
                        yield return apiOut.Data;
                        // False for a null callback.
                        if(callback is onCompleted<IO.Swagger.Model.ResPrivateUserInfo>)
                        {
                            // Same ResPrivateUserInfo object that was yielded.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Completion without an error or a reply.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Returns control between checks.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare test data to use in the experience value application API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="racecode"></param>
        /// <param name="bodyValue"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle AddUserExpWithHttpInfoAsync (string racecode, IO.Swagger.Model.Bodyvalue bodyValue, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'racecode' is set
            if (racecode == null)    
                throw new ApiException(400, "Missing required parameter 'racecode' when calling TestsApi->AddUserExp");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddUserExp");
    
            // The placeholder here is {racecode}, not {uuid}; the path ends in req_exp.
            var localVarPath = "/users/tests/{racecode}/req_exp";
            
            // Gets the racecode entry.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Filled with the serialized bodyValue.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient picks the Content-Type.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Null omits Accept; a duplicate default throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The key racecode matches the placeholder; the null test always passes after the
            // check at the top.
            if (racecode != null) localVarPathParams.Add("racecode", Configuration.ApiClient.ParameterToString(racecode)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // A Bodyvalue instance takes the serialize branch.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // Serialized body for the PUT.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare test data to use in the experience value application API.  # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="racecode"></param> 
        /// <param name="bodyValue"></param> 
        /// <returns>ApiResponse of ResPrivateUserInfo</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResPrivateUserInfo> AddUserExpWithHttpInfo (string racecode, IO.Swagger.Model.Bodyvalue bodyValue)
        {
            // verify the required parameter 'racecode' is set
            if (racecode == null)    
                throw new ApiException(400, "Missing required parameter 'racecode' when calling TestsApi->AddUserExp");
            // verify the required parameter 'bodyValue' is set
            if (bodyValue == null)    
                throw new ApiException(400, "Missing required parameter 'bodyValue' when calling TestsApi->AddUserExp");
    
            // Blocking twin of AddUserExpWithHttpInfoAsync for the req_exp path.
            var localVarPath = "/users/tests/{racecode}/req_exp";
            
            // Holds racecode.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Header copy local to the call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Becomes the serialized bodyValue.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // Single JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Throws on a duplicate Accept default.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Fills the {racecode} key.
            if (racecode != null) localVarPathParams.Add("racecode", Configuration.ApiClient.ParameterToString(racecode)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // Serializes the Bodyvalue.
            if (bodyValue != null && bodyValue.GetType() != typeof(byte[]))
            {
                // Becomes the PUT body.
                localVarPostBody = Configuration.ApiClient.Serialize(bodyValue); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyValue; // byte array
            }

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Integer status code.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // A null factory skips the error check.
            if(ExceptionFactory!=null)
            {
                // Reported as AddUserExp.
                Exception exception = ExceptionFactory("AddUserExp", localVarResponse);
                // Rethrown unchanged.
                if (exception != null) throw exception;
            }

            // ResPrivateUserInfo with status and headers; header names must be unique.
            return new ApiResponse<IO.Swagger.Model.ResPrivateUserInfo>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResPrivateUserInfo) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResPrivateUserInfo)));
            
        }

        /// <summary>
        /// 
        /// Test for achieving target missions   # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="achievement"></param>
        /// <param name="missionType"></param>
        /// <returns>ResMissions</returns>
        public IO.Swagger.Model.ResMissions ProcessingMission (string achievement, string missionType)
        {
            // Blocks on ProcessingMissionWithHttpInfo with both path values.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResMissions> localVarResponse = ProcessingMissionWithHttpInfo(achievement, missionType);
            // Returns the ResMissions body alone.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Test for achieving target missions   # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="achievement"></param>
        /// <param name="missionType"></param>
        /// <returns>Enumerator yielding ResMissions</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.ResMissions> ProcessingMissionAsync (string achievement, string missionType, onCompleted<IO.Swagger.Model.ResMissions> callback = null,onError error = null)
        {
            // State for one mission request.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // Both null checks run on first MoveNext, when the PUT is sent.
            var apiRunbleRouter = ProcessingMissionWithHttpInfoAsync(achievement,missionType,(content,handle)=> {
                var response = content;
                // The factory receives the name ProcessingMission.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("ProcessingMission", response) : null;

                // A factory result marks the request as failed.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The factory must return an ApiException.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Only a ResponseStatus of Completed or None is stored.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Flag raised after the reply is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Trace: null per waiting step, then ResMissions, then null after callback, then the
            // end.
            while(apiRunble.isRun)
            {
                // Waits on the callback.
                if(apiRunble.isDone)
                {
                    // Printed once per finished request.
                    System.Console.WriteLine("Done.");
                    // Aborts the ProcessingMissionWithHttpInfoAsync handle.
                    apiRunbleRouter.Abort();
                    // Last pass of the loop.
                    apiRunble.isRun = false;

                    // Error path: delegate, then the end.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Used only after a successful parse.
                        IO.Swagger.Model.ResMissions dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResMissions> apiOut = null;
                        try
                        {
                            // Parses the reply into ResMissions.
                            dataOut = (IO.Swagger.Model.ResMissions)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.ResMissions));
                            // Duplicate header names throw in ToDictionary.
                            apiOut = new ApiResponse<IO.Swagger.Model.ResMissions>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Reported as a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Leaves the loop without a body.
                            break;
                        }

                        // The missions body is yielded first.
                        yield return apiOut.Data;
                        // Skipped for a null callback.
                        if(callback is onCompleted<IO.Swagger.Model.ResMissions>)
                        {
                            // Receives the yielded ResMissions.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Completion carried neither an error nor a reply.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Hands control back to the caller.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Test for achieving target missions   # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="achievement"></param>
        /// <param name="missionType"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle ProcessingMissionWithHttpInfoAsync (string achievement, string missionType, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'achievement' is set
            if (achievement == null)    
                throw new ApiException(400, "Missing required parameter 'achievement' when calling TestsApi->ProcessingMission");
            // verify the required parameter 'missionType' is set
            if (missionType == null)    
                throw new ApiException(400, "Missing required parameter 'missionType' when calling TestsApi->ProcessingMission");
    
            // Two placeholders; the C# parameter missionType fills {mission_type}, so the
            // dictionary key must keep the underscore.
            var localVarPath = "/missions/tests/{achievement}/{mission_type}";
            
            // Gets two entries, achievement and mission_type.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // No body: both inputs travel in the path.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // ApiClient picks the Content-Type, although no body is sent.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Null omits Accept; a duplicate default throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always added after the null check at the top.
            if (achievement != null) localVarPathParams.Add("achievement", Configuration.ApiClient.ParameterToString(achievement)); // path parameter
            // Stored under mission_type to match the path placeholder.
            if (missionType != null) localVarPathParams.Add("mission_type", Configuration.ApiClient.ParameterToString(missionType)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Test for achieving target missions   # ステージングテスト用  # ⚠本番環境では使用できません⚠    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="achievement"></param> 
        /// <param name="missionType"></param> 
        /// <returns>ApiResponse of ResMissions</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.ResMissions> ProcessingMissionWithHttpInfo (string achievement, string missionType)
        {
            // verify the required parameter 'achievement' is set
            if (achievement == null)    
                throw new ApiException(400, "Missing required parameter 'achievement' when calling TestsApi->ProcessingMission");
            // verify the required parameter 'missionType' is set
            if (missionType == null)    
                throw new ApiException(400, "Missing required parameter 'missionType' when calling TestsApi->ProcessingMission");
    
            // Blocking twin of ProcessingMissionWithHttpInfoAsync with the same two-placeholder
            // path.
            var localVarPath = "/missions/tests/{achievement}/{mission_type}";
            
            // Receives achievement and mission_type.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Header copy for this call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Stays null; this PUT has no body.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Throws if the defaults already contain Accept.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // The key matches {achievement}.
            if (achievement != null) localVarPathParams.Add("achievement", Configuration.ApiClient.ParameterToString(achievement)); // path parameter
            // The key is mission_type, not missionType, to match the placeholder.
            if (missionType != null) localVarPathParams.Add("mission_type", Configuration.ApiClient.ParameterToString(missionType)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Numeric status code.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // A null factory skips the check.
            if(ExceptionFactory!=null)
            {
                // Reported as ProcessingMission.
                Exception exception = ExceptionFactory("ProcessingMission", localVarResponse);
                // Rethrown unchanged.
                if (exception != null) throw exception;
            }

            // ResMissions with status and headers; header names must be unique.
            return new ApiResponse<IO.Swagger.Model.ResMissions>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.ResMissions) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.ResMissions)));
            
        }

        /// <summary>
        /// 
        /// Prepare refusal data for friend requests for testing functions.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を拒否するための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>DefaultResponse</returns>
        public IO.Swagger.Model.DefaultResponse RejectFriend (string uuid)
        {
            // Blocks on RejectFriendWithHttpInfo.
            IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> localVarResponse = RejectFriendWithHttpInfo(uuid);
            // Keeps only the DefaultResponse body.
            return localVarResponse.Data;
        }

        /// <summary>
        /// 
        /// Prepare refusal data for friend requests for testing functions.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を拒否するための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>Enumerator yielding DefaultResponse</returns>
        public System.Collections.Generic.IEnumerator<IO.Swagger.Model.DefaultResponse> RejectFriendAsync (string uuid, onCompleted<IO.Swagger.Model.DefaultResponse> callback = null,onError error = null)
        {
            // State for one reject request.
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();


            // The PUT and the uuid check happen on first MoveNext.
            var apiRunbleRouter = RejectFriendWithHttpInfoAsync(uuid,(content,handle)=> {
                var response = content;
                // The factory receives the name RejectFriend.
                var ExceptionFactoryExec = ExceptionFactory != null ? ExceptionFactory("RejectFriend", response) : null;

                // A factory result marks the reply as an error.
                if (ExceptionFactoryExec != null)//error....
                {
                    apiRunble.isDone = true;
                    // The cast requires an ApiException.
                    apiRunble.error = (ApiException)ExceptionFactoryExec;
                    apiRunble.response = null;
                }
                else if (response.ResponseStatus == ResponseStatus.Completed || response.ResponseStatus == ResponseStatus.None)
                {
                    // Completed or None replies are stored.
                    apiRunble.error = null;
                    apiRunble.response = response;
                    // Flag raised after the reply is stored.
                    apiRunble.isDone = true;
                }
            }
            );
            // Null while waiting, then the DefaultResponse, then null after callback, then the
            // end.
            while(apiRunble.isRun)
            {
                // Waits for the callback.
                if(apiRunble.isDone)
                {
                    // Printed per finished request.
                    System.Console.WriteLine("Done.");
                    // Aborts the RejectFriendWithHttpInfoAsync handle.
                    apiRunbleRouter.Abort();
                    // Last pass of the loop.
                    apiRunble.isRun = false;

                    // Error path ends the enumeration.
                    if(apiRunble.error != null)
                    {
                        if (error != null) error(apiRunble.error);
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        // Read only on success.
                        IO.Swagger.Model.DefaultResponse dataOut = null;
                        IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> apiOut = null;
                        try
                        {
                            // Parses the reply into DefaultResponse, as AcceptFriendAsync does.
                            dataOut = (IO.Swagger.Model.DefaultResponse)Configuration.ApiClient.Deserialize(apiRunble.response, typeof(IO.Swagger.Model.DefaultResponse));
                            // Duplicate header names throw in ToDictionary.
                            apiOut = new ApiResponse<IO.Swagger.Model.DefaultResponse>((int)apiRunble.response.StatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), dataOut);
                        }
                        catch (Exception e)
                        {
                            // Wrapped as a status-0 ApiException.
                            if (error != null) error(new ApiException(0, e.Message));
                            // Ends without a body or callback.
                            break;
                        }

                        // The body is yielded before callback.
                        yield return apiOut.Data;
                        // False for a null callback.
                        if(callback is onCompleted<IO.Swagger.Model.DefaultResponse>)
                        {
                            // Receives the yielded DefaultResponse.
                            callback(apiOut.Data);
                        }

                        
                    }
                    else
                    {
                        // Completion carried no error and no reply.
                        if (error != null) error(new ApiException(0, "does not have any response"));
                        yield break;
                    }
                    
                }

                // Hands control back between checks.
                yield return null;
            }
        }
        /// <summary>
        /// 
        /// Prepare refusal data for friend requests for testing functions.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を拒否するための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param>
        /// <returns>Handle of the running request</returns>
        public RestSharp.RestRequestAsyncHandle RejectFriendWithHttpInfoAsync (string uuid, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->RejectFriend");
    
            // Same shape as the accept path but ending in reject; the uuid fills the placeholder.
            var localVarPath = "/friends/tests/requests/{uuid}/reject";
            
            // Gets only the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Per-call header copy.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // No body for this PUT.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Content-Type is still chosen and passed along, even without a body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Null omits Accept; a duplicate default throws.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Always added after the earlier null check.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            
            return Configuration.ApiClient.CallApiAsync(localVarPath,
                RestSharp.Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType, callback);
            
            
        }        /// <summary>
        /// 
        /// Prepare refusal data for friend requests for testing functions.  # ステージングテスト用  # ⚠本番環境では使用できません⚠  承認を拒否するための友達申請データを用意します。    </br>
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="uuid"></param> 
        /// <returns>ApiResponse of DefaultResponse</returns>
        public IO.Swagger.Client.ApiResponse<IO.Swagger.Model.DefaultResponse> RejectFriendWithHttpInfo (string uuid)
        {
            // verify the required parameter 'uuid' is set
            if (uuid == null)    
                throw new ApiException(400, "Missing required parameter 'uuid' when calling TestsApi->RejectFriend");
    
            // Blocking twin of RejectFriendWithHttpInfoAsync, matching AcceptFriendWithHttpInfo
            // apart from the path and operation name.
            var localVarPath = "/friends/tests/requests/{uuid}/reject";
            
            // Holds the uuid.
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Header copy for this call.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, RestSharp.FileParameter>();
            // Stays null; no body is sent.
            Object localVarPostBody = null;
    
            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json",
                "application/octet-stream"
            };
            // Same Content-Type candidates.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
    
            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            // JSON Accept candidate.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Throws on a duplicate Accept default.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
    
            // Fills the {uuid} key.
            if (uuid != null) localVarPathParams.Add("uuid", Configuration.ApiClient.ParameterToString(uuid)); // path parameter

            // authentication (Bearer) required
            // http bearer authentication required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Bearer")))
                localVarHeaderParams["Bearer"] = this.Configuration.GetApiKeyWithPrefix("Bearer");
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.PUT, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);
            // Integer status code.
            var localVarStatusCode= (int)localVarResponse.StatusCode;

            // A null factory skips the check.
            if(ExceptionFactory!=null)
            {
                // Reported as RejectFriend.
                Exception exception = ExceptionFactory("RejectFriend", localVarResponse);
                // Rethrown unchanged.
                if (exception != null) throw exception;
            }

            // DefaultResponse with status and headers; header names must be unique.
            return new ApiResponse<IO.Swagger.Model.DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (IO.Swagger.Model.DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(IO.Swagger.Model.DefaultResponse)));
            
        }

    }
}
