/*
 * Declares V3 notice operations that read a new-item count and the notice popup, both keyed by
 * user index, in plain and WithHttpInfo forms.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IV3noticeApi : IApiAccessor
    {
        
        ResNewCountV3 GetNewCount (int userIdx);
        ApiResponse<ResNewCountV3> GetNewCountWithHttpInfo (int userIdx);
        
        ResNoticeV3 GetNoticePopup (int userIdx);
        ApiResponse<ResNoticeV3> GetNoticePopupWithHttpInfo (int userIdx);
    }

}
