/*
 * Declares one V2 operation that equips a costume by code for a user index, in plain and
 * WithHttpInfo forms.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface ICostumeApi : IApiAccessor
    {
        
        DefaultResponse EquipCostume (string code, int userIdx);
        ApiResponse<DefaultResponse> EquipCostumeWithHttpInfo (string code, int userIdx);
    }

}
