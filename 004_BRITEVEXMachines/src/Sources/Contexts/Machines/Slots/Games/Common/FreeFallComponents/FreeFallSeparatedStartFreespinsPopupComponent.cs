/*
 * Free spins start popup for free fall slots. It counts the awarded spins as the increase between
 * two responses.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Components.Actions.Popup;
using BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents
{
    internal class FreeFallSeparatedStartFreespinsPopupComponent : SeparatedStartFreespinsPopupComponent
    {
        public FreeFallSeparatedStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory)
            : base(loadingOverlayFactory)
        {
        }

        protected override int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
        {
            // Example: a previous response with 5 free spins and a current one with 8 gives 3.
            // Equal counts give 0.
            return current.FreeSpins.Count - previous.FreeSpins.Count;
        }
    }
}
