/*
 * Stand-mode promotions source that reports no active promotions: it returns an empty array, cast
 * to the read-only collection type, in a completed task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Promotions.Api;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandPromotionsApi : IPromotionsApi
    {
        public Task<IReadOnlyCollection<PromotionModel>> GetAllActivePromotions()
        {
            return Task.FromResult((IReadOnlyCollection<PromotionModel>)new PromotionModel[0]);
        }
    }
}
