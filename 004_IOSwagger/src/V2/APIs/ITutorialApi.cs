/*
 * Declares V2 tutorial operations: completing a tutorial from a Bodytutorial body, and reading a
 * tutorial's status by code and user index. Both return ResTutorial.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface ITutorialApi : IApiAccessor
    {
        
        ResTutorial CompleteTutorial (Bodytutorial bodyTutorial);
        ApiResponse<ResTutorial> CompleteTutorialWithHttpInfo (Bodytutorial bodyTutorial);
        
        ResTutorial GetTutorialStatus (string code, int userIdx);
        ApiResponse<ResTutorial> GetTutorialStatusWithHttpInfo (string code, int userIdx);
    }

}
