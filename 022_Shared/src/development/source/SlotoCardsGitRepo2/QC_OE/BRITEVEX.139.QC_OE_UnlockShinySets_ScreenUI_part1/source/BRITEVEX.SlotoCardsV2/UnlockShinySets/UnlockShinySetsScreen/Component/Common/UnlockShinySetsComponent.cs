/*
 * Base for screen components that hold a reference to the popup view between AttachToView and
 * DetachFromView. Subclasses read it through the protected property and get null after detach.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.Common
{
    using Evtero;
    using View;

    internal class UnlockShinySetsComponent : IUnlockShinySetsComponent
    {
        protected IUnlockShinySetsScreenPopup UnlockSetsPopup { get; private set; }

        public void AttachToView(IUnlockShinySetsScreenPopup unlockSetsPopup)
        {
            UnlockSetsPopup = unlockSetsPopup;
        }

        public void DetachFromView()
        {
            UnlockSetsPopup = null;
        }
    }
}
