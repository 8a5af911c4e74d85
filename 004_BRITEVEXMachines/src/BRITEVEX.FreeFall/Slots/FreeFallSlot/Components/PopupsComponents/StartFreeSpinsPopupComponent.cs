/*
 * Start-free-spins popup for this slot. It reuses the shared additional-free-spins popup and
 * changes only how the number of awarded spins is counted.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents
{
    internal class StartFreeSpinsPopupComponent : AdditionalStartFreespinPopupComponent
    {
        public StartFreeSpinsPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
            : base(loadingOverlayFactory, uiFactory)
        {

        }

        protected override int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
        {
            // Awarded spins are the growth in FreeSpins.Count between the two responses. For
            // example, previous 3 and current 8 gives 5.
            return current.FreeSpins.Count - previous.FreeSpins.Count;
        }
    }
}
