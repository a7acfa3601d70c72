/*
 * Declares V2 friend operations. Five of them take the same BodyfriendRequest body and return
 * DefaultResponse: request, accept, reject, delete requested and delete accepted. The lookups take
 * a nickname or a user index instead. Each operation has a plain form and a WithHttpInfo form.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IFriendsApi : IApiAccessor
    {
        
        DefaultResponse AcceptFriend (BodyfriendRequest bodyFriendRequest);
        ApiResponse<DefaultResponse> AcceptFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest);
        
        DefaultResponse DeleteAcceptedFriend (BodyfriendRequest bodyFriendRequest);
        ApiResponse<DefaultResponse> DeleteAcceptedFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest);
        
        DefaultResponse DeleteRequestedFriend (BodyfriendRequest bodyFriendRequest);
        ApiResponse<DefaultResponse> DeleteRequestedFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest);
        
        /// <summary>
        /// FindFriendByName returns a single ResUserInfo, not a list.
        /// </summary>
        ResUserInfo FindFriendByName (string nickname);
        ApiResponse<ResUserInfo> FindFriendByNameWithHttpInfo (string nickname);
        
        ResRecommendFriends GetRecommendFriends (int userIdx);
        ApiResponse<ResRecommendFriends> GetRecommendFriendsWithHttpInfo (int userIdx);
        
        DefaultResponse RejectFriend (BodyfriendRequest bodyFriendRequest);
        ApiResponse<DefaultResponse> RejectFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest);
        
        DefaultResponse RequestFriend (BodyfriendRequest bodyFriendRequest);
        ApiResponse<DefaultResponse> RequestFriendWithHttpInfo (BodyfriendRequest bodyFriendRequest);
    }

}
