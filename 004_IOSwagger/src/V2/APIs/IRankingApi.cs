/*
 * Declares V2 ranking operations: reading a ranking, or claiming the previous ranking's reward, by
 * index and user index, and listing seasons with no arguments. Each has plain and WithHttpInfo
 * forms.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IRankingApi : IApiAccessor
    {
        
        ResRanking GetRanking (int idx, int userIdx);
        ApiResponse<ResRanking> GetRankingWithHttpInfo (int idx, int userIdx);
        
        DefaultResponse GetRewardOfPreviousRanking (int idx, int userIdx);
        ApiResponse<DefaultResponse> GetRewardOfPreviousRankingWithHttpInfo (int idx, int userIdx);
        
        ResRankingSeasons GetSeasonList ();
        ApiResponse<ResRankingSeasons> GetSeasonListWithHttpInfo ();
    }

}
