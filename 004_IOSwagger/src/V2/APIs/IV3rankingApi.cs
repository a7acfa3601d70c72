/*
 * Declares V3 operations that read the current and the previous ranking by user index. Both return
 * the same ResRankingV3 model.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3rankingApi : IApiAccessor
    {
        
        ResRankingV3 GetCurrentRanking (int userIdx);
        ApiResponse<ResRankingV3> GetCurrentRankingWithHttpInfo (int userIdx);
        
        ResRankingV3 GetPrevRanking (int userIdx);
        ApiResponse<ResRankingV3> GetPrevRankingWithHttpInfo (int userIdx);
    }

}
