/*
 * Start-free-spins popup whose displayed count depends on whether the previous response already
 * held free spins.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        public GorillaGemsStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }

        protected override int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
        {
            // Example: previous 3 and current 8 gives 8 - 3 + 1 = 6. With no previous free spins,
            // the current count is shown as it is.
            return previous.FreeSpins.Count > 0
                ? current.FreeSpins.Count - previous.FreeSpins.Count + 1
                : current.FreeSpins.Count;
        }
    }
}
