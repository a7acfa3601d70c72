/*
 * Declares one V2 purchase operation that takes a string product id and an integer user index.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IShopApi : IApiAccessor
    {
        
        ResPurchase Purchase (string productId, int userIdx);
        ApiResponse<ResPurchase> PurchaseWithHttpInfo (string productId, int userIdx);
    }

}
