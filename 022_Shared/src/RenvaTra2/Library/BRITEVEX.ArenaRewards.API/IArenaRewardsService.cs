/*
 * Collects one reward by id, and fetches active rewards for any number of ids through params.
 */
using System.Threading.Tasks;
using BRITEVEX.ArenaRewards.API.Model;

namespace BRITEVEX.ArenaRewards.API
{
    public interface IArenaRewardsService
    {
        Task<ArenaRewardsListModel> Collect(string rewardId);

        Task<ActiveArenaRewardsModel[]> GetActive(params string[] rewardIds);
    }
}
