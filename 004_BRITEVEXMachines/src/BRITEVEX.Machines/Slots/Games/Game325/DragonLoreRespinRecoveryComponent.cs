/*
 * Chooses which popup text set the respin recovery shows for game 325. Any nonzero TotalFreeSpins
 * in the spin response selects the free-spin set, and zero selects the regular-spin set.
 */
using System;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;

namespace BRITEVEX.Machines.Slots.Games.Game325
{
    internal class DragonLoreRespinRecoveryComponent : RespinRecoveryComponent
    {
        public DragonLoreRespinRecoveryComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
            : base(uiFactory, loadingOverlayFactory)
        {
        }

        protected override Tuple<string, string, string> CollectPopupData(SpinResponseEx response)
        {
            // This tests for nonzero, so a negative TotalFreeSpins would also select the free-spin
            // set.
            return response.TotalFreeSpins != 0 ? FreeSpinDataSet : RegularSpinDataSet;
        }
    }
}
