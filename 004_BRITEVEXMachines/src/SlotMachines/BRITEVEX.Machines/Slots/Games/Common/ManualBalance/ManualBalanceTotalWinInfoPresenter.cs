/*
 * A total-win presenter that can skip its end-of-spins display. The decision comes from an
 * optional predicate over the spin response. Without a spin response, or when the predicate
 * returns true, OnEndSpins does nothing. Otherwise it uses the base behaviour. A features DTO can
 * be stored for subclasses.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using System;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ManualBalance
{
    public class ManualBalanceTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        /// <summary>
        /// Optional. When null, ShouldManualSetWinAmount is always false.
        /// </summary>
        protected readonly Func<SpinResponseEx, bool> EndSpinsConditionSource;
        protected FeaturesEventDto FeaturesEventDto;

        public ManualBalanceTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager, Func<SpinResponseEx, bool> endSpinsConditionSource = null) : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
            EndSpinsConditionSource = endSpinsConditionSource;
        }

        protected override void OnEndSpins()
        {
            if (SpinResponse != null)
            {
                if (ShouldManualSetWinAmount())
                {
                    return;
                }

                // Reached only with a spin response and the manual condition false.
                base.OnEndSpins();
            }
        }

        public void SetFeaturesEventDto(FeaturesEventDto featuresEventDto)
        {
            FeaturesEventDto = featuresEventDto;
        }

        /// <summary>
        /// Returns the predicate's result for the current SpinResponse. Subclasses may override
        /// this to add their own conditions.
        /// </summary>
        protected virtual bool ShouldManualSetWinAmount()
        {
            var hasAmount = false;
            if (EndSpinsConditionSource != null)
            {
                hasAmount = EndSpinsConditionSource(SpinResponse);
            }
            return hasAmount;
        }
    }
}
