/*
 * Declares one V2 operation that consumes game items described by a Bodyinventory body, in plain
 * and WithHttpInfo forms.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IInventoryApi : IApiAccessor
    {
        
        DefaultResponse ConsumeGameItems (Bodyinventory bodyInventory);
        ApiResponse<DefaultResponse> ConsumeGameItemsWithHttpInfo (Bodyinventory bodyInventory);
    }

}
