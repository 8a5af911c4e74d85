/*
 * Variant of the multi-jackpot action source that shows one popup per reward, in the order of the
 * Rewards list. Each popup carries only its own (jackpot id, amount) pair. The constructor passes
 * false for the pre-popup balance update, so the parallel step before the popups contains only the
 * animation.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class SeparatedPopupsMultiJackpotActionSource : MultiJackpotActionSource
    {

        protected override AbstractIntervalAction ShowPopupActions(MultiJackpotModelDto modelDto, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // The popup actions are collected into a series, so each popup finishes before the
            // next one starts.
            var seriesAction = SeriesActionBuilder.CreateActionBuilder();

            // Several wins on the same jackpot each appear as separate entries, so each gets its
            // own popup.
            foreach (KeyValuePair<int, double> jackpotReward in modelDto.Rewards)
            {
                seriesAction.Add(new ShowPopupAction("MultiJackpotShowPopupEvent", SlotEventDispatcher,
                    new SeparatedPopupsMultiJackpotShowEventInfo(jackpotReward)));
            }
            
            return seriesAction.Build();
        }

        public SeparatedPopupsMultiJackpotActionSource()
            : base(updateBalanceBeforePopup: false)
        {
        }
    }

    /// <summary>
    /// Popup event info that wraps a single reward pair, as a jackpot id and an amount.
    /// </summary>
    internal class SeparatedPopupsMultiJackpotShowEventInfo : IShowPopupEventInfo
    {
        public readonly KeyValuePair<int, double> JackpotReward;

        public SeparatedPopupsMultiJackpotShowEventInfo(KeyValuePair<int, double> jackpotReward)
        {
            JackpotReward = jackpotReward;
        }
    }
}
