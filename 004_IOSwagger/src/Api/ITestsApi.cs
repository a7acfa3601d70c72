/*
 * Declares an API accessor whose operations are named for accepting or rejecting a friend, adding
 * coins, rubies, tickets, medals, gifts, game tickets or experience, and processing a mission.
 * Each operation comes in two forms with the same arguments. The plain form returns only the
 * response model, and the WithHttpInfo form returns it wrapped in ApiResponse<T>. Configuration,
 * base path and exception factory come from IApiAccessor.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public interface ITestsApi : IApiAccessor
    {
        
        IO.Swagger.Model.DefaultResponse AcceptFriend (string uuid);
        ApiResponse<IO.Swagger.Model.DefaultResponse> AcceptFriendWithHttpInfo (string uuid);
        
        /// <summary>
        /// AddCoin, AddRuby and AddTicket share the Bodyvalue body and return ResWallet. AddMedal
        /// also returns ResWallet but takes a Bodymedal body.
        /// </summary>
        IO.Swagger.Model.ResWallet AddCoin (string uuid, Bodyvalue bodyValue);
        ApiResponse<IO.Swagger.Model.ResWallet> AddCoinWithHttpInfo (string uuid, Bodyvalue bodyValue);
        
        IO.Swagger.Model.ResGameTickets AddGameTicket (Bodyitemcode bodyItemCode);
        ApiResponse<IO.Swagger.Model.ResGameTickets> AddGameTicketWithHttpInfo (Bodyitemcode bodyItemCode);
        
        IO.Swagger.Model.ResGiftbox AddGift (string uuid, Bodygift bodyGift);
        ApiResponse<IO.Swagger.Model.ResGiftbox> AddGiftWithHttpInfo (string uuid, Bodygift bodyGift);
        
        IO.Swagger.Model.ResWallet AddMedal (string uuid, Bodymedal bodyMedal);
        ApiResponse<IO.Swagger.Model.ResWallet> AddMedalWithHttpInfo (string uuid, Bodymedal bodyMedal);
        
        IO.Swagger.Model.ResWallet AddRuby (string uuid, Bodyvalue bodyValue);
        ApiResponse<IO.Swagger.Model.ResWallet> AddRubyWithHttpInfo (string uuid, Bodyvalue bodyValue);
        
        IO.Swagger.Model.ResWallet AddTicket (string uuid, Bodyvalue bodyValue);
        ApiResponse<IO.Swagger.Model.ResWallet> AddTicketWithHttpInfo (string uuid, Bodyvalue bodyValue);
        
        /// <summary>
        /// AddUserExp is keyed by a racecode, not a uuid, and returns ResPrivateUserInfo rather
        /// than a wallet.
        /// </summary>
        IO.Swagger.Model.ResPrivateUserInfo AddUserExp (string racecode, Bodyvalue bodyValue);
        ApiResponse<IO.Swagger.Model.ResPrivateUserInfo> AddUserExpWithHttpInfo (string racecode, Bodyvalue bodyValue);
        
        IO.Swagger.Model.ResMissions ProcessingMission (string achievement, string missionType);
        ApiResponse<IO.Swagger.Model.ResMissions> ProcessingMissionWithHttpInfo (string achievement, string missionType);
        
        IO.Swagger.Model.DefaultResponse RejectFriend (string uuid);
        ApiResponse<IO.Swagger.Model.DefaultResponse> RejectFriendWithHttpInfo (string uuid);
    }

}
