/*
 * Decides when the shown total win must be set manually during reels jackpot play: when the "Reels
 * Jackpot" feature reports a collected jackpot, or when the optional end-spins condition holds for
 * the current spin response. Everything else comes from the manual-balance presenter it extends.
 */
using System;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.SlotEventDispatcher;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    internal class ReelsJackpotAccumulativeTotalWinInfoPresenter : ManualBalanceAccumulativeTotalWinInfoPresenter
    {
        public ReelsJackpotAccumulativeTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock,
            IReelStateProvider reelStateProvider,
            IFramePulse framePulse,
            BetManager betManager,
            SlotStateProvider slotStateProvider,
            Func<SpinResponseEx, bool> endSpinsConditionSource = null)
            : base(infoBlock,
                reelStateProvider,
                framePulse,
                betManager,
                slotStateProvider,
                endSpinsConditionSource)
        {
        }

        protected override bool ShouldManualSetWinAmount()
        {
            // The jackpot check runs first; if it is true, the end-spins delegate is not called at
            // all.
            return CheckIfCollectedJackpotExists() || IsEndSpinsCondition();
        }

        protected virtual bool CheckIfCollectedJackpotExists()
        {
            // Reads the "Reels Jackpot" builder info from FeaturesEventDto held by the base
            // presenter.
            return new CheckIfCollectedJackpotExistsCommand(
                FeaturesEventDto.GetFeatureBuilderInfo("Reels Jackpot")).GetCommandResult<bool>();
        }

        private bool IsEndSpinsCondition()
        {
            // A null condition counts as false, which is the case when the constructor gets no
            // delegate.
            return EndSpinsConditionSource != null && EndSpinsConditionSource(SpinResponse);
        }
    }
}
