/*
 * Decides which reward SKU ids pass a set of filters. Duplicate ids are removed first. Each
 * remaining id is then checked against every filter whose CanExecute accepts it, and is kept only
 * if all of those filters return true from Filter. An id that no filter applies to is kept.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.Rewards
{
    public class RewardFiltersExecutor : IRewardFiltersExecutor
    {
        private readonly IRewardFilter[] _rewardFilters;

        public RewardFiltersExecutor(IRewardFilter[] rewardFilters)
        {
            _rewardFilters = rewardFilters;
        }

        public async Task<string[]> GetAllowedSkuIds(IEnumerable<string> skuIds)
        {
            var distinctSkuIds = skuIds.Distinct();

            var filteredSkuIds = new List<string>();

            foreach (var skuId in distinctSkuIds)
            {
                var isAllowed = true;

                // Filters run one after another in array order, each awaited before the next
                // starts.
                foreach (var rewardFilter in _rewardFilters)
                {
                    if (rewardFilter.CanExecute(skuId))
                        isAllowed &= await rewardFilter.Filter();
                }

                if (isAllowed)
                    filteredSkuIds.Add(skuId);
            }

            return filteredSkuIds.ToArray();
        }
    }
}
