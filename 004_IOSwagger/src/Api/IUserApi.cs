/*
 * Declares the user operations of the first API set: searching by nickname, reading a giftbox,
 * friends, info, tickets and characters, reading another user's characters or info by uuid,
 * registering, and updating the icon. The parameterless Get methods take no user identifier, so no
 * argument here chooses the user they read. Each operation has a plain form returning the model
 * and a WithHttpInfo form returning ApiResponse<T>.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public interface IUserApi : IApiAccessor
    {
        
        IO.Swagger.Model.ResSearchFriend FindUserByName (string nickname);
        ApiResponse<IO.Swagger.Model.ResSearchFriend> FindUserByNameWithHttpInfo (string nickname);
        
        IO.Swagger.Model.ResGiftboxes GetGiftbox ();
        ApiResponse<IO.Swagger.Model.ResGiftboxes> GetGiftboxWithHttpInfo ();
        
        IO.Swagger.Model.ResFriends GetMyFriends ();
        ApiResponse<IO.Swagger.Model.ResFriends> GetMyFriendsWithHttpInfo ();
        
        IO.Swagger.Model.ResPrivateUserInfo GetMyInfo ();
        ApiResponse<IO.Swagger.Model.ResPrivateUserInfo> GetMyInfoWithHttpInfo ();
        
        IO.Swagger.Model.ResGameTickets GetMyTickets ();
        ApiResponse<IO.Swagger.Model.ResGameTickets> GetMyTicketsWithHttpInfo ();
        
        IO.Swagger.Model.ResGetCharacters GetOwnCharacters ();
        ApiResponse<IO.Swagger.Model.ResGetCharacters> GetOwnCharactersWithHttpInfo ();
        
        IO.Swagger.Model.ResGetCharacters GetUserCharacters (string uuid);
        ApiResponse<IO.Swagger.Model.ResGetCharacters> GetUserCharactersWithHttpInfo (string uuid);
        
        /// <summary>
        /// GetUserInfo and RegisterUser both return ResLoginGuest. UserInfo takes the same uuid
        /// argument but returns ResUserInfo, so choose the method by the model needed.
        /// </summary>
        IO.Swagger.Model.ResLoginGuest GetUserInfo (string uuid);
        ApiResponse<IO.Swagger.Model.ResLoginGuest> GetUserInfoWithHttpInfo (string uuid);
        
        IO.Swagger.Model.ResLoginGuest RegisterUser (Bodynickname bodyNickname);
        ApiResponse<IO.Swagger.Model.ResLoginGuest> RegisterUserWithHttpInfo (Bodynickname bodyNickname);
        
        IO.Swagger.Model.DefaultResponse UpdateUserIcon (Bodyid bodyId);
        ApiResponse<IO.Swagger.Model.DefaultResponse> UpdateUserIconWithHttpInfo (Bodyid bodyId);
        
        IO.Swagger.Model.ResUserInfo UserInfo (string uuid);
        ApiResponse<IO.Swagger.Model.ResUserInfo> UserInfoWithHttpInfo (string uuid);
    }

}
