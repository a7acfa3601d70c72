/*
 * Declares one V3 operation that fetches main-scene data for a user index.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3sceneApi : IApiAccessor
    {
        
        ResMainSceneV3 GetMainSceneData (int userIdx);
        ApiResponse<ResMainSceneV3> GetMainSceneDataWithHttpInfo (int userIdx);
    }

}
