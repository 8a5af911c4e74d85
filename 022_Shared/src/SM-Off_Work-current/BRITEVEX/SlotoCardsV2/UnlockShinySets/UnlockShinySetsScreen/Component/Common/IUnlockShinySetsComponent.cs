/*
 * Declares attaching a screen component to the popup view and detaching it; both the unlocked sets
 * and the screen animation components extend it.
 */
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.View;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.Common
{
	internal interface IUnlockShinySetsComponent
	{
		void AttachToView(IUnlockShinySetsScreenPopup unlockSetsPopup);
		void DetachFromView();
	}
}
