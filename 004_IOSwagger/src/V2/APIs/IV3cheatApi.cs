/*
 * Declares V3 operations that act on a user's badge, materion and ticket amounts with an integer
 * amount. All three take (userIdx, amount) and return DefaultResponse, in plain and WithHttpInfo
 * forms.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3cheatApi : IApiAccessor
    {
        
        DefaultResponse CheatBadgeAmount (int userIdx, int amount);
        ApiResponse<DefaultResponse> CheatBadgeAmountWithHttpInfo (int userIdx, int amount);
        
        DefaultResponse CheatMaterionAmount (int userIdx, int amount);
        ApiResponse<DefaultResponse> CheatMaterionAmountWithHttpInfo (int userIdx, int amount);
        
        DefaultResponse CheatTicketAmount (int userIdx, int amount);
        ApiResponse<DefaultResponse> CheatTicketAmountWithHttpInfo (int userIdx, int amount);
    }

}
