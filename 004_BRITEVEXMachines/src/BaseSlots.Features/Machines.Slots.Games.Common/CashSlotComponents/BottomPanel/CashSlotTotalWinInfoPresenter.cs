/*
 * Total-win presenter for cash slots. It sets the win amount manually during any respin, and it
 * reports a collected jackpot when the coins-grab feature DTO shows a grand jackpot above zero or
 * has IsCashLink set.
 */
using System;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    internal class CashSlotTotalWinInfoPresenter : ReelsJackpotAccumulativeTotalWinInfoPresenter
    {
        public CashSlotTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager, SlotStateProvider slotStateProvider, Func<SpinResponseEx, bool> endSpinsConditionSource = null) : base(infoBlock, reelStateProvider, framePulse, betManager, slotStateProvider, endSpinsConditionSource)
        {
        }

        protected override bool ShouldManualSetWinAmount()
        {
            // Adds respins to the base conditions; for example, during a respin this returns true
            // even if the base returns false.
            return base.ShouldManualSetWinAmount() || SlotStateProvider.IsAnyRespin;
        }

        protected override bool CheckIfCollectedJackpotExists()
        {
            // Without an available "CoinsGrabFeature", no collected jackpot is reported.
            if (FeaturesEventDto.IsFeatureAvailable("CoinsGrabFeature"))
            {
                // The feature model is read as CoinsGrabFeatureDto; a grand jackpot of 0 with
                // IsCashLink false returns false.
                var jackpotInfoDto = (CoinsGrabFeatureDto)FeaturesEventDto.GetFeatureBuilderInfo("CoinsGrabFeature").FeatureModelDto;
                return jackpotInfoDto.GrandJackpotWinAmount > 0 || jackpotInfoDto.IsCashLink;
            }
            return false;
        }
    }
}
