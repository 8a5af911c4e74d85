/*
 * Declares creation of one UnlockShinySetsItemView from a SetConfig and the Game passed in as
 * sceneGame; each call yields one view.
 */
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Model.Config;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.View;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.Factory
{
    internal interface IUnlockShinySetsItemFactory
    {
        UnlockShinySetsItemView CreateItem(SetConfig unlockedSet, Game sceneGame);
    }
}
