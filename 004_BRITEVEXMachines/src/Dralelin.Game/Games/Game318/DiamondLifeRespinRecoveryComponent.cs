/*
 * Picks the popup text set for respin recovery from the spin response. A nonzero TotalFreeSpins
 * selects FreeSpinDataSet, and zero, the int default, falls back to RegularSpinDataSet.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Utility;
using System;

namespace BRITEVEX.Machines.Slots.Games.Game318
{
    class DiamondLifeRespinRecoveryComponent : RespinRecoveryComponent
    {
        public DiamondLifeRespinRecoveryComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
            : base(uiFactory, loadingOverlayFactory)
        { }

        /// <summary>
        /// Only the free-spin count is checked, and no other response field affects the choice.
        /// </summary>
        protected override Tuple<string, string, string> CollectPopupData(SpinResponseEx response)
        {
            if (response.TotalFreeSpins != default(int))
                return FreeSpinDataSet;

            return RegularSpinDataSet;
        }
    }
}
