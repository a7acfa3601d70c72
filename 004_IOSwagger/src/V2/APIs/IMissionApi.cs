/*
 * Declares one V2 operation that claims a mission reward by mission index and user index.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IMissionApi : IApiAccessor
    {
        
        ResMission GetRewardOfMission (int idx, int userIdx);
        ApiResponse<ResMission> GetRewardOfMissionWithHttpInfo (int idx, int userIdx);
    }

}
