/*
 * Contract for an asynchronous request that yields an NreGameFeaturesInfo, which callers await.
 */
using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public interface IGameFeatureRequestor
    {
        Task<NreGameFeaturesInfo> DoRequest();
    }
}
