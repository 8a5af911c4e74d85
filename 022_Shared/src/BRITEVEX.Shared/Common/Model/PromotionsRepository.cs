/*
 * Indexes promotions by id, keeping only the active ones, and answers lookups against that active
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class PromotionsRepository
    {
        public Dictionary<GamePromotion, PromotionInfo> _promotions;

        public PromotionsRepository(IReadOnlyCollection<PromotionInfo> promotions)
        {
            // Inactive promotions are dropped here, so Get throws and IsEnabled returns false for
            // them. Two active entries with the same id make ToDictionary throw.
            _promotions = promotions.Where(p => p.active).ToDictionary(kv => kv.id, kv => kv);
        }

        public PromotionInfo Get(GamePromotion promotion)
        {
            return _promotions[promotion];
        }
        
        /// <summary>
        /// Returns the first requested promotion, in argument order, that is active. TryGetValue
        /// resets promanager to null on each miss, so the result is null when none match or no
        /// arguments are given.
        /// </summary>
        public PromotionInfo GetFirstEnabled(params GamePromotion[] requestedPromos)
        {
            PromotionInfo promanager = null;
            foreach (var requestedPromo in requestedPromos)
            {
                if (_promotions.TryGetValue(requestedPromo, out promanager))
                    break;
            }
            return promanager;
        }

        public bool IsEnabled(GamePromotion promotion)
        {
            return _promotions.ContainsKey(promotion);
        }
    }
}
