/*
 * Fetches all active promotions and publishes them as a PromotionsRepository under
 * "PromotionsRepository". Any failure is logged and replaced by an empty repository, so the node
 * still completes and the key is set in both cases.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Promotions.Api;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Repository;
using XLog;
using SYDENOR.Common.Logging;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadPromotionsExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoadPromotionsExtender));
        private readonly IPromotionsApi _promotionsApi;

        public LoadPromotionsExtender(IPromotionsApi promotionsApi)
        {
            _promotionsApi = promotionsApi;
        }
        
        private async Task<PromotionsRepository> GetPromotionsTask()
        {
            try
            {
                Log.Debug(LogCategory.Application | LogCategory.Api, "Get promotions");
                return new PromotionsRepository(await _promotionsApi.GetAllActivePromotions());
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Application | LogCategory.Api, "Failed to get promotions", ex);
                return new PromotionsRepository(new PromotionModel[0]);
            }
        }

        public override async Task Execute()
        {
            var promotions = await GetPromotionsTask();

            SetResult("PromotionsRepository", promotions);
        }
    }
}
