/*
 * Declares one async call returning every active promotion as a read-only collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;

namespace BRITEVEX.Shared.API
{
    public interface IPromotionsApi
    {
        Task<IReadOnlyCollection<PromotionInfo>> GetAllActivePromotions();
    }
}
