/*
 * Extends the manual total-win presenter so that it tracks the slot state. Spin requests reach the
 * base only in the regular state with a spin response present. At the end of spins, it defers to
 * the manual condition first. Regular play uses the base behaviour, and any other state shows the
 * free-spins win amount instead.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using System;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ManualBalance
{
    using SlotState = BRITEVEX.Machines.Slots.Components.Infra.SlotState;

    public class ManualBalanceAccumulativeTotalWinInfoPresenter : ManualBalanceTotalWinInfoPresenter
    {
        protected readonly SlotStateProvider SlotStateProvider;

        public ManualBalanceAccumulativeTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager, SlotStateProvider slotStateProvider, Func<Networking.Model.SpinResponseEx, bool> endSpinsConditionSource = null)
            : base(infoBlock, reelStateProvider, framePulse, betManager, endSpinsConditionSource)
        {
            SlotStateProvider = slotStateProvider;
        }

        protected override void OnSpinRequest()
        {
            // Outside the regular state the base spin-request handling is skipped, so the shown
            // total is not reset between free spins.
            if (SpinResponse != null && SlotStateProvider.State == SlotState.Regular)
            {
                base.OnSpinRequest();
            }
        }

        protected override void OnEndSpins()
        {
            if (SpinResponse != null)
            {
                if (ShouldManualSetWinAmount())
                {
                    // When the manual condition holds, nothing is shown; the amount is expected to
                    // be set by other code.
                    return;
                }

                if (SlotStateProvider.State == SlotState.Regular)
                {
                    base.OnEndSpins();
                    return;
                }

                // Reached only in non-regular states, where the free-spins win amount replaces the
                // base total-win display.
                SetTotalWin(GetFreeSpinsWinAmount());
            }
        }
    }
}
