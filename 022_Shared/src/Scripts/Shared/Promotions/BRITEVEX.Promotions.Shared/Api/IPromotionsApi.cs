/*
 * One async call that returns all active promotions as a read-only collection.
 */
using BRITEVEX.Promotions.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Promotions.Api
{
    public interface IPromotionsApi
    {
        Task<IReadOnlyCollection<PromotionModel>> GetAllActivePromotions();
    }
}
