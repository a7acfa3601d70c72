/*
 * Declares V3 tutorial load and save operations, each in four forms. The plain call returns
 * ResTutorialV3, and the WithHttpInfo call returns ApiResponse<T>. The Async form returns
 * IEnumerator<ResTutorialV3> and takes onCompleted and onError callbacks. The WithHttpInfoAsync
 * form returns a RestRequestAsyncHandle and takes an Action over the raw IRestResponse.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3tutorialApi : IApiAccessor
    {
        
        ResTutorialV3 LoadTutorial (int userIdx);
        /// <summary>
        /// Every callback parameter defaults to null, so callers may leave it out.
        /// </summary>
        IEnumerator<ResTutorialV3> LoadTutorialAsync (int userIdx, onCompleted<ResTutorialV3> callback = null, onError error = null);
        RestRequestAsyncHandle LoadTutorialWithHttpInfoAsync (int userIdx, Action<IRestResponse, RestRequestAsyncHandle> callback = null);
        ApiResponse<ResTutorialV3> LoadTutorialWithHttpInfo (int userIdx);
        
        ResTutorialV3 SaveTutorial (int userIdx, int value);
        IEnumerator<ResTutorialV3> SaveTutorialAsync (int userIdx, int value, onCompleted<ResTutorialV3> callback = null, onError error = null);
        RestRequestAsyncHandle SaveTutorialWithHttpInfoAsync (int userIdx, int value, Action<IRestResponse, RestRequestAsyncHandle> callback = null);
        ApiResponse<ResTutorialV3> SaveTutorialWithHttpInfo (int userIdx, int value);
    }

}
