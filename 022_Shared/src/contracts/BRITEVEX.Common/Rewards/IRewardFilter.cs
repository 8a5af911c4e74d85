/*
 * Pairs per-SKU reward filters, each with a sync CanExecute and an async Filter, with an executor
 * that narrows SKU ids to an array of allowed ones.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.Rewards
{
    public interface IRewardFilter
    {
        bool CanExecute(string skuId);
        Task<bool> Filter();
    }

    public interface IRewardFiltersExecutor
    {
        Task<string[]> GetAllowedSkuIds(System.Collections.Generic.IEnumerable<string> skuIds);
    }
}
