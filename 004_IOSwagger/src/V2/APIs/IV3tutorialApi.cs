using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3tutorialApi : IApiAccessor
    {
        
        ResTutorialV3 LoadTutorial (int userIdx);
        ApiResponse<ResTutorialV3> LoadTutorialWithHttpInfo (int userIdx);
        
        /// <summary>
        /// value is a plain int. Save returns ResTutorialV3, the same model LoadTutorial returns.
        /// </summary>
        ResTutorialV3 SaveTutorial (int userIdx, int value);
        ApiResponse<ResTutorialV3> SaveTutorialWithHttpInfo (int userIdx, int value);
    }

}
