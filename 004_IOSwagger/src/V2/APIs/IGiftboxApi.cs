/*
 * Declares V2 giftbox operations that claim one gift by id, or all gifts for a user index.
 * Claiming all returns only DefaultResponse, not the rewards.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IGiftboxApi : IApiAccessor
    {
        
        DefaultResponse GetAllRewardsOfGiftbox (int userIdx);
        ApiResponse<DefaultResponse> GetAllRewardsOfGiftboxWithHttpInfo (int userIdx);
        
        ResGiftReward GetRewardOfGiftbox (int userIdx, int giftId);
        ApiResponse<ResGiftReward> GetRewardOfGiftboxWithHttpInfo (int userIdx, int giftId);
    }

}
