/*
 * Declares a screen component that attaches to and detaches from the popup through
 * IUnlockShinySetsComponent. It receives the unlocked SetConfig array in Initialize and shows
 * those sets through an awaitable ShowUnlockedSets.
 */
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Model.Config;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.Common;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets
{
    internal interface IUnlockShinySetsUnlockedSets : IUnlockShinySetsComponent
    {
        void Initialize(SetConfig[] unlockedSets);
        void Deinitialize();
        Task<Unit> ShowUnlockedSets();
    }
}
