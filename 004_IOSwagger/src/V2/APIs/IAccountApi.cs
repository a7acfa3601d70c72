/*
 * Declares V2 account operations: listing users under an integer account index, and logging in
 * with an account body. Each has a plain form and a WithHttpInfo form.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IAccountApi : IApiAccessor
    {
        
        ResUserList GetUserList (int accountIdx);
        ApiResponse<ResUserList> GetUserListWithHttpInfo (int accountIdx);
        
        ResAccount CyletixAccountLogin (Bodynexon bodyCyletix);
        ApiResponse<ResAccount> CyletixAccountLoginWithHttpInfo (Bodynexon bodyCyletix);
    }

}
