/*
 * Declares V2 per-user read operations, each keyed by an integer user index: costumes, friends,
 * giftbox, inventory, missions, times, unlocked buildings, info and wallet. RegisterUser is the
 * only one that takes a body instead of an index. It returns ResUserInfo, the same model
 * GetUserInfo reads. Each operation has a plain form and a WithHttpInfo form returning
 * ApiResponse<T>.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IUserApi : IApiAccessor
    {
        
        ResGetCostumes GetAllCostumes (int userIdx);
        ApiResponse<ResGetCostumes> GetAllCostumesWithHttpInfo (int userIdx);
        
        ResFriends GetFriends (int userIdx);
        ApiResponse<ResFriends> GetFriendsWithHttpInfo (int userIdx);
        
        ResGiftboxes GetGiftbox (int userIdx);
        ApiResponse<ResGiftboxes> GetGiftboxWithHttpInfo (int userIdx);
        
        ResInventory GetInventory (int userIdx);
        ApiResponse<ResInventory> GetInventoryWithHttpInfo (int userIdx);
        
        ResEventMissions GetMissionList (int userIdx);
        ApiResponse<ResEventMissions> GetMissionListWithHttpInfo (int userIdx);
        
        ResTimes GetTimes (int userIdx);
        ApiResponse<ResTimes> GetTimesWithHttpInfo (int userIdx);
        
        ResBuildings GetUnlockedBuildings (int userIdx);
        ApiResponse<ResBuildings> GetUnlockedBuildingsWithHttpInfo (int userIdx);
        
        ResUserInfo GetUserInfo (int userIdx);
        ApiResponse<ResUserInfo> GetUserInfoWithHttpInfo (int userIdx);
        
        ResWallet GetWallet (int userIdx);
        ApiResponse<ResWallet> GetWalletWithHttpInfo (int userIdx);
        
        ResUserInfo RegisterUser (Bodynickname bodyNickname);
        ApiResponse<ResUserInfo> RegisterUserWithHttpInfo (Bodynickname bodyNickname);
        
        /// <summary>
        /// UpdateUserIcon takes the icon id as a plain integer next to the user index, while the
        /// first API set's version takes a Bodyid body.
        /// </summary>
        DefaultResponse UpdateUserIcon (int userIdx, int iconId);
        ApiResponse<DefaultResponse> UpdateUserIconWithHttpInfo (int userIdx, int iconId);
    }

}
