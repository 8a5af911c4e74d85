/*
 * Declares loading of set info from an UnlockShinySetsMessage, an awaitable that completes when
 * all loads finish, and two queries on loading progress and loaded sets.
 */
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader
{
    internal interface IUnlockShinySetsInfoLoader
    {
        Task<Unit> LoadSetsInfo(UnlockShinySetsMessage message);
        Task<Unit> WhenAllLoaded();
        bool HasLoadingInProgress();
        bool HasLoadedSets();
    }
}
