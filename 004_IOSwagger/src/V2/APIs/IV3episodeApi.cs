/*
 * Declares one V3 operation that reads a user's list of cleared episodes by user index.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3episodeApi : IApiAccessor
    {
        
        ResClearEpisodeListV3 GetEpisodeClearList (int userIdx);
        ApiResponse<ResClearEpisodeListV3> GetEpisodeClearListWithHttpInfo (int userIdx);
    }

}
