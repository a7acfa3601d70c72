/*
 * Declares one V3 operation that lists a user's buildings by user index.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3buildingApi : IApiAccessor
    {
        
        ResBuildingListV3 GetBuildingList (int userIdx);
        ApiResponse<ResBuildingListV3> GetBuildingListWithHttpInfo (int userIdx);
    }

}
