/*
 * Wraps the game-flow endpoints of a REST service: starting and ending story, survival and
 * team-battle games, and posting a user's game result to get rewards. Every operation follows the
 * same path. It rejects a null body, and for the result call a userIdx of -1, with ApiException
 * 400. It then copies the configured default headers, adds Accept and, when configured,
 * Authorization, serializes the body model and POSTs it through Configuration.ApiClient.
 * ExceptionFactory may turn the response into an exception; otherwise the response is deserialized
 * into the operation's result type. Each public operation returns only the body, while its
 * WithHttpInfo twin also returns status code and headers. Only the result call has a RestSharp
 * async variant and a polling coroutine, which share an isAsyncModeRunble object with the network
 * callback.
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
    /// Game start, game over and results.
    /// </summary>
    public class GameControllersApi : IGameControllersApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Shared flag and result holder for GameResultAsync. The network callback writes error or
        /// response and sets isDone; the coroutine clears isRun to leave its polling loop.
        /// </summary>
        public class isAsyncModeRunble<T>{
            public bool isDone = false;
            public bool isRun = true;
            public IO.Swagger.Client.ApiException error {get; set;}
            public T response {get; set;}
        }
        /// <summary>
        /// The initial factory maps every response to null, so nothing is thrown. Both constructors
        /// overwrite it with Configuration.DefaultExceptionFactory through setConfig.
        /// </summary>
        IO.Swagger.Client.ExceptionFactory _exceptionFactory = (name, response) => null;
#region Instance Constructors
        public GameControllersApi(String basePath)
        {
            this.setConfig(null);
            // Because setConfig(null) picked Configuration.Default, this assignment changes the
            // base path on that default configuration object.
            Configuration.BasePath = basePath;
        }
        public GameControllersApi(IO.Swagger.Client.Configuration configuration = null)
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
            // Replaces any factory assigned through the property before a later setConfig call.
            ExceptionFactory = IO.Swagger.Client.Configuration.DefaultExceptionFactory;
        }
#endregion

#region Base path (host)
       /// <summary>
       /// Comes from the ApiClient's RestClient, not from Configuration.BasePath, so it shows the
       /// URL that client holds now.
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
      public IO.Swagger.Client.Configuration Configuration {get; set;}
      public IO.Swagger.Client.ExceptionFactory ExceptionFactory
      {
          get
          {
              // Reading the property throws InvalidOperationException when a multicast delegate
              // was assigned, since only one exception could be returned. Every operation reads it
              // after its HTTP call, so the throw surfaces there.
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
            // Builds a fresh copy on each call; edits to it do not reach the configuration.
            return new Dictionary<string, string>(this.Configuration.DefaultHeader);
        }
        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            this.Configuration.AddDefaultHeader(key, value);
        }
#endregion

        /// <summary>
        /// Ends a story game.
        /// </summary>
        public ResStoryOfGame GameOverStory (Bodystorydata bodyStoryData)
        {
             // Returns only the deserialized ResStoryOfGame. Argument errors and exceptions
             // produced by ExceptionFactory propagate to the caller.
             ApiResponse<ResStoryOfGame> localVarResponse = GameOverStoryWithHttpInfo(bodyStoryData);
             return localVarResponse.Data;
        }
        public ApiResponse< ResStoryOfGame > GameOverStoryWithHttpInfo (Bodystorydata bodyStoryData)
        {
            // A null body is rejected before any request is built, with a client-side ApiException
            // carrying 400.
            if (bodyStoryData == null)
                throw new ApiException(400, "Missing required parameter 'bodyStoryData' when calling GameControllersApi->GameOverStory");

            // This path has no placeholders, so localVarPathParams stays empty and all game data
            // travels in the body.
            var localVarPath = "/game/story/over";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copied so the headers added below do not leak into Configuration.DefaultHeader. Add
            // for Accept throws if the defaults already contain that key.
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

            // Null was rejected above, so the else branch is taken only for a value whose runtime
            // type is byte[]. A model goes through ApiClient.Serialize.
            if (bodyStoryData != null && bodyStoryData.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyStoryData); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyStoryData; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Uses the indexer, not Add, so an Authorization entry from the default headers is
                // overwritten by the configured key.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Blocking call. The status code is read without being checked here; turning error
            // statuses into exceptions is left to ExceptionFactory.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory receives the operation name and the raw response. A non-null result
                // is thrown before the body is deserialized.
                Exception exception = ExceptionFactory("GameOverStory", localVarResponse);
                if (exception != null) throw exception;
            }

            // Header values are stringified, and duplicate header names make ToDictionary throw
            // ArgumentException.
            return new ApiResponse<ResStoryOfGame>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResStoryOfGame) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResStoryOfGame)));
        }

        /// <summary>
        /// Ends a survival game.
        /// </summary>
        public ResSurvivalOfGame GameOverSurvival (Bodysurvivaldata bodySurvivalData)
        {
             // Same shape as GameOverStory, for the survival endpoint and a ResSurvivalOfGame
             // result.
             ApiResponse<ResSurvivalOfGame> localVarResponse = GameOverSurvivalWithHttpInfo(bodySurvivalData);
             return localVarResponse.Data;
        }
        public ApiResponse< ResSurvivalOfGame > GameOverSurvivalWithHttpInfo (Bodysurvivaldata bodySurvivalData)
        {
            // A null body throws ApiException 400 with no network call.
            if (bodySurvivalData == null)
                throw new ApiException(400, "Missing required parameter 'bodySurvivalData' when calling GameControllersApi->GameOverSurvival");

            var localVarPath = "/game/survival/over";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A per-request copy of the defaults, so the Accept and Authorization entries do not
            // change the shared configuration.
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

            // The model is serialized by the ApiClient; since null threw above, only a runtime
            // byte[] would be sent unchanged.
            if (bodySurvivalData != null && bodySurvivalData.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodySurvivalData); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodySurvivalData; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Waits for the full response before the exception check and deserialization below.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // "GameOverSurvival" is the name this response is reported under to the factory; a
                // non-null exception aborts before parsing.
                Exception exception = ExceptionFactory("GameOverSurvival", localVarResponse);
                if (exception != null) throw exception;
            }

            // The body is parsed as ResSurvivalOfGame and wrapped with the numeric status code and
            // the stringified headers.
            return new ApiResponse<ResSurvivalOfGame>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResSurvivalOfGame) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResSurvivalOfGame)));
        }

        /// <summary>
        /// Ends a team battle.
        /// </summary>
        public ResTeambattleOfGame GameOverTeambattle (Bodyteambattledata bodyTeambattleData)
        {
             // Same shape as the other over calls; the team-battle data is posted and a
             // ResTeambattleOfGame comes back.
             ApiResponse<ResTeambattleOfGame> localVarResponse = GameOverTeambattleWithHttpInfo(bodyTeambattleData);
             return localVarResponse.Data;
        }
        public ApiResponse< ResTeambattleOfGame > GameOverTeambattleWithHttpInfo (Bodyteambattledata bodyTeambattleData)
        {
            // The only required argument is the body; null throws ApiException 400 before any
            // header or body work.
            if (bodyTeambattleData == null)
                throw new ApiException(400, "Missing required parameter 'bodyTeambattleData' when calling GameControllersApi->GameOverTeambattle");

            var localVarPath = "/game/teambattle/over";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // Copying keeps the Accept and Authorization headers of this call out of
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

            // A non-null model is serialized; the byte[] branch is reached only when the runtime
            // type is byte[].
            if (bodyTeambattleData != null && bodyTeambattleData.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyTeambattleData); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyTeambattleData; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Added only when a non-empty prefixed "Authorization" key is configured, and it
                // overwrites any default entry with that name.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Exceptions from the factory are thrown here, before deserialization, so callers
                // of GameOverTeambattle see them directly.
                Exception exception = ExceptionFactory("GameOverTeambattle", localVarResponse);
                if (exception != null) throw exception;
            }

            // A repeated response header name makes ToDictionary throw ArgumentException before
            // the result is returned.
            return new ApiResponse<ResTeambattleOfGame>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResTeambattleOfGame) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResTeambattleOfGame)));
        }

        /// <summary>
        /// Sends a game's result and returns the rewards.
        /// </summary>
        public ResGameRewards GameResult (int userIdx, Bodygameresult bodyGameResult)
        {
             // Blocking wrapper; the status code and headers from GameResultWithHttpInfo are
             // dropped.
             ApiResponse<ResGameRewards> localVarResponse = GameResultWithHttpInfo(userIdx, bodyGameResult);
             return localVarResponse.Data;
        }
        /// <summary>
        /// Each MoveNext polls once, yielding null until the call is done, then yields the
        /// ResGameRewards once. The callback runs only when the caller advances past that item.
        /// onError receives the factory's exception, a status-0 ApiException for parse failures, or
        /// "does not have any response". Argument checks run on the first MoveNext, since iterator
        /// bodies are deferred.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ResGameRewards> GameResultAsync(int userIdx, Bodygameresult bodyGameResult, IO.Swagger.Client.onCompleted<ResGameRewards> callback = null, IO.Swagger.Client.onError error = null)
        {
            var apiRunble = new isAsyncModeRunble<RestSharp.IRestResponse>();
            // The request starts before the loop. This lambda is the only writer of apiRunble's
            // error and response, and it signals the coroutine through isDone.
            RestSharp.RestRequestAsyncHandle request = GameResultWithHttpInfoAsync(userIdx, bodyGameResult, (RestSharp.IRestResponse res, RestSharp.RestRequestAsyncHandle handle) =>
            {
                Exception exception = null;
                if (ExceptionFactory != null)
                {
                    // A non-null factory result is cast to ApiException and stored, and the call
                    // is marked done with no response kept.
                    if ((exception = ExceptionFactory("GameResult", res)) != null)
                    {
                        apiRunble.isDone = true;
                        apiRunble.error = (IO.Swagger.Client.ApiException) exception;
                        apiRunble.response = null;
                        return;
                    }
                }
                // Only Completed or None responses set isDone here; any other ResponseStatus
                // leaves the flag unchanged.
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
                    // isDone is set only after the callback has run, so the handle is aborted
                    // after the response is in. Clearing isRun makes this the final pass.
                    request.Abort();
                    apiRunble.isRun = false;
                    if(apiRunble.error != null)
                    {
                        if(error != null) { error(apiRunble.error); }
                        yield break;
                    }
                    else if(apiRunble.response != null)
                    {
                        ResGameRewards data = null;
                        IO.Swagger.Client.ApiResponse<ResGameRewards> localVarResponse = null;
                        try
                        {
                            // Parsing and the header dictionary share this try block, so either
                            // failing is reported the same way.
                            data = (ResGameRewards) Configuration.ApiClient.Deserialize(apiRunble.response, typeof(ResGameRewards));
                            int localVarStatusCode = (int) apiRunble.response.StatusCode;
                            localVarResponse = new IO.Swagger.Client.ApiResponse<ResGameRewards>(localVarStatusCode, apiRunble.response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), data);
                        }
                        catch(System.Exception exc)
                        {
                            // The error is reported with status 0 and the exception's message. The
                            // break ends the loop, and the coroutine stops without yielding
                            // rewards.
                            if(error != null) { error(new ApiException(0, exc.Message)); }
                            break;
                        }
                        yield return localVarResponse.Data;
                        // Executes on the MoveNext that follows the yielded rewards; if the
                        // consumer stops iterating after receiving them, the callback never runs.
                        if(callback != null) { callback(localVarResponse.Data); }
                    }
                    else
                    {
                        // The done flag was set without an error or a response.
                        if(error != null) { error(new IO.Swagger.Client.ApiException(0, "does not have any response")); }
                        yield break;
                    }
                }
                // One poll per MoveNext; control returns to the caller until the callback sets
                // isDone.
                yield return null;
            }
        }
        /// <summary>
        /// Builds the same POST as GameResultWithHttpInfo but returns the RestSharp handle at once.
        /// The callback receives the raw response, with no ExceptionFactory check or
        /// deserialization.
        /// </summary>
        public RestSharp.RestRequestAsyncHandle GameResultWithHttpInfoAsync (int userIdx, Bodygameresult bodyGameResult, System.Action<RestSharp.IRestResponse, RestSharp.RestRequestAsyncHandle> callback = null)
        {
            // -1 is the absent marker for userIdx; 0 and other values pass and are sent.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling GameControllersApi->GameResult");
            if (bodyGameResult == null)
                throw new ApiException(400, "Missing required parameter 'bodyGameResult' when calling GameControllersApi->GameResult");

            // The {user_idx} placeholder matches the "user_idx" key added to localVarPathParams
            // below.
            var localVarPath = "/game/result/{user_idx}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new List<KeyValuePair<String, String>>();
            // A copy of the defaults; Add for Accept below throws if they already contain an
            // Accept key.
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

            // The -1 guard above means this adds user_idx on every call that reaches it; userIdx
            // 0, for example, is converted through ParameterToString and sent.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            // The body is serialized unless its runtime type is byte[]; null already threw above.
            if (bodyGameResult != null && bodyGameResult.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGameResult); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGameResult; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Sends the request asynchronously and hands over the callback unchanged; success or
            // failure is seen only through that callback.
            return (RestRequestAsyncHandle) Configuration.ApiClient.CallApiAsync(localVarPath, RestSharp.Method.POST,
                localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType, callback);
        }
        /// <summary>
        /// Blocking twin of GameResultWithHttpInfoAsync with identical validation, path and
        /// headers.
        /// </summary>
        public ApiResponse< ResGameRewards > GameResultWithHttpInfo (int userIdx, Bodygameresult bodyGameResult)
        {
            // Both checks run before any header or body work, so invalid input never reaches the
            // network.
            if (userIdx == -1)
                throw new ApiException(400, "Missing required parameter 'userIdx' when calling GameControllersApi->GameResult");
            if (bodyGameResult == null)
                throw new ApiException(400, "Missing required parameter 'bodyGameResult' when calling GameControllersApi->GameResult");

            var localVarPath = "/game/result/{user_idx}";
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

            // With userIdx 0 this adds user_idx; only -1 was excluded above.
            if (userIdx != -1) localVarPathParams.Add("user_idx", Configuration.ApiClient.ParameterToString(userIdx)); // path parameter
            if (bodyGameResult != null && bodyGameResult.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGameResult); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGameResult; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            // Waits for the full response; ExceptionFactory then decides whether it becomes an
            // exception.
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null result from the factory is thrown before the rewards are parsed.
                Exception exception = ExceptionFactory("GameResult", localVarResponse);
                if (exception != null) throw exception;
            }

            // The rewards are parsed into ResGameRewards alongside the status code and stringified
            // headers; duplicate header names make ToDictionary throw.
            return new ApiResponse<ResGameRewards>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResGameRewards) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResGameRewards)));
        }

        /// <summary>
        /// Starts a story game.
        /// </summary>
        public DefaultResponse GameStartStory (Bodygamestart bodyGameStart)
        {
             // The three start operations take the same Bodygamestart model and return
             // DefaultResponse. They differ only in path and in the name passed to
             // ExceptionFactory.
             ApiResponse<DefaultResponse> localVarResponse = GameStartStoryWithHttpInfo(bodyGameStart);
             return localVarResponse.Data;
        }
        public ApiResponse< DefaultResponse > GameStartStoryWithHttpInfo (Bodygamestart bodyGameStart)
        {
            // A null start body throws ApiException 400 before any request is built.
            if (bodyGameStart == null)
                throw new ApiException(400, "Missing required parameter 'bodyGameStart' when calling GameControllersApi->GameStartStory");

            // No placeholders in this path, so the start data goes entirely in the body.
            var localVarPath = "/game/story/start";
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

            // Because null was rejected above, the byte[] branch is taken only for a runtime
            // byte[].
            if (bodyGameStart != null && bodyGameStart.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGameStart); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGameStart; // byte array
            }

            // authentication (AccessToken) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Overwrites any Authorization entry from the default headers, but only when a
                // non-empty prefixed key is configured.
                localVarHeaderParams["Authorization"] = this.Configuration.GetApiKeyWithPrefix("Authorization");
            }

            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath, 
                RestSharp.Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpHeaderContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Reported to the factory as "GameStartStory"; a non-null exception skips
                // deserialization.
                Exception exception = ExceptionFactory("GameStartStory", localVarResponse);
                if (exception != null) throw exception;
            }

            // The body is parsed as DefaultResponse; header values become strings keyed by header
            // name.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }

        /// <summary>
        /// Starts a survival game.
        /// </summary>
        public DefaultResponse GameStartSurvival (Bodygamestart bodyGameStart)
        {
             // Same request shape as GameStartStory, posted to the survival start path.
             ApiResponse<DefaultResponse> localVarResponse = GameStartSurvivalWithHttpInfo(bodyGameStart);
             return localVarResponse.Data;
        }
        public ApiResponse< DefaultResponse > GameStartSurvivalWithHttpInfo (Bodygamestart bodyGameStart)
        {
            if (bodyGameStart == null)
                throw new ApiException(400, "Missing required parameter 'bodyGameStart' when calling GameControllersApi->GameStartSurvival");

            // Only the path differs from the story and team-battle start requests.
            var localVarPath = "/game/survival/start";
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

            // The Bodygamestart model is serialized; a runtime byte[] would go through unchanged.
            if (bodyGameStart != null && bodyGameStart.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGameStart); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGameStart; // byte array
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
                // Reported to the factory as "GameStartSurvival", which is how it is told apart
                // from the other two start calls sharing DefaultResponse.
                Exception exception = ExceptionFactory("GameStartSurvival", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }

        /// <summary>
        /// Starts a team battle.
        /// </summary>
        public DefaultResponse GameStartTeambattle (Bodygamestart bodyGameStart)
        {
             // Same request shape as the other start calls, posted to the team-battle start path.
             ApiResponse<DefaultResponse> localVarResponse = GameStartTeambattleWithHttpInfo(bodyGameStart);
             return localVarResponse.Data;
        }
        public ApiResponse< DefaultResponse > GameStartTeambattleWithHttpInfo (Bodygamestart bodyGameStart)
        {
            if (bodyGameStart == null)
                throw new ApiException(400, "Missing required parameter 'bodyGameStart' when calling GameControllersApi->GameStartTeambattle");

            // Only this path and the factory name separate this request from the other two start
            // calls.
            var localVarPath = "/game/teambattle/start";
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

            // The shared start body is serialized through the ApiClient before the POST.
            if (bodyGameStart != null && bodyGameStart.GetType() != typeof(byte[]))
            {
                localVarPostBody = Configuration.ApiClient.Serialize(bodyGameStart); // http body (model) parameter
            }
            else
            {
                localVarPostBody = bodyGameStart; // byte array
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
                // Reported to the factory as "GameStartTeambattle"; a non-null exception stops the
                // method here.
                Exception exception = ExceptionFactory("GameStartTeambattle", localVarResponse);
                if (exception != null) throw exception;
            }

            // Returns the status code, the stringified headers and the DefaultResponse parsed from
            // the body.
            return new ApiResponse<DefaultResponse>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (DefaultResponse) Configuration.ApiClient.Deserialize(localVarResponse, typeof(DefaultResponse)));
        }
    }
}
