/*
 * Declares V2 building operations addressed by an integer building index: reading info, levelling
 * up, producing items and collecting them. A string code is added where an operation acts on one
 * item or level-up. UnlockBuilding differs because it takes a code and a user index. Each
 * operation has a plain form and a WithHttpInfo form returning ApiResponse<T>.
 */
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

namespace IO.Swagger.V2.APIs
{
    public interface IBuildingApi : IApiAccessor
    {
        
        /// <summary>
        /// All five operations that take (idx, code) return ResProducedItem: FinishItemProducing,
        /// FinishLevelUpBuilding, GetProducedItem, LevelUpBuildingCompleted and ProduceItem.
        /// </summary>
        ResProducedItem FinishItemProducing (int idx, string code);
        ApiResponse<ResProducedItem> FinishItemProducingWithHttpInfo (int idx, string code);
        
        ResProducedItem FinishLevelUpBuilding (int idx, string code);
        ApiResponse<ResProducedItem> FinishLevelUpBuildingWithHttpInfo (int idx, string code);
        
        ResBuildingUpdateInfo GetBuildingInfo (int idx);
        ApiResponse<ResBuildingUpdateInfo> GetBuildingInfoWithHttpInfo (int idx);
        
        ResProducedItem GetProducedItem (int idx, string code);
        ApiResponse<ResProducedItem> GetProducedItemWithHttpInfo (int idx, string code);
        
        ResProducedItems GetProducingItemList (int idx);
        ApiResponse<ResProducedItems> GetProducingItemListWithHttpInfo (int idx);
        
        /// <summary>
        /// LevelUpBuilding returns ResBuildingUpdateInfo, the same model as GetBuildingInfo, and
        /// not the produced-item model of the finishing calls.
        /// </summary>
        ResBuildingUpdateInfo LevelUpBuilding (int idx);
        ApiResponse<ResBuildingUpdateInfo> LevelUpBuildingWithHttpInfo (int idx);
        
        ResProducedItem LevelUpBuildingCompleted (int idx, string code);
        ApiResponse<ResProducedItem> LevelUpBuildingCompletedWithHttpInfo (int idx, string code);
        
        ResProducedItem ProduceItem (int idx, string code);
        ApiResponse<ResProducedItem> ProduceItemWithHttpInfo (int idx, string code);
        
        ResBuilding UnlockBuilding (string code, int userIdx);
        ApiResponse<ResBuilding> UnlockBuildingWithHttpInfo (string code, int userIdx);
    }

}
