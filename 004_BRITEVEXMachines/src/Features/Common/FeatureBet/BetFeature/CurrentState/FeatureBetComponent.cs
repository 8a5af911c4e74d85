/*
 * Tracks the feature bet multiplier that belongs to the selected total-bet range. Range selection
 * events carry the range id. The multiplier is summed from the config's feature triggers for that
 * range and cached per id. FeatureBetChanged is raised only when the new value differs from the
 * current one by more than MinDiff.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureBet
{
    using Contracts;
    using Machines.Slots.Components;
    using Evtero.Constants;
    using Evtero.Ext;
    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.SlotEventDispatcher.EventData;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRITEVEX.GameNRE.Model;
    using BRITEVEX.Machines.Networking.Model;
    using Core.Controllers.Infra.Events;

    public class FeatureBetComponent : SlotComponentBase, IFeatureBetByRange
    {
        /// <summary>
        /// Filled lazily by GetFeatureBet and never cleared, so each range id is looked up in the
        /// config at most once.
        /// </summary>
        private readonly Dictionary<int, double> _mappingRangeToFeatureBetMultiplier = new Dictionary<int, double>();
        private readonly IStartGameConfig _startGameConfig;
        private double _currentFeatureBet;

        public double CurrentFeatureBet => _currentFeatureBet;

        public event Action<double> FeatureBetChanged = (a) => { };

        public FeatureBetComponent(IStartGameConfig startGameConfig)
        {
            _startGameConfig = startGameConfig;
        }

        public double GetFeatureBetByRangeId(int betRangeId)
        {
            // Sums every value of the matching feature triggers; e.g. values 1 and 2 give 3, and
            // no matching trigger gives 0.
            return _startGameConfig.ConfigTriggers.ByTrigger("TOTAL_BET_RANGE", betRangeId)
                .ByWinType(FeaturesType.FeatureTrigger)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(_startGameConfig.ConfigTriggers)
                .GetValues<double>().Sum(d => d);
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e.IsSimpleEvent(SimpleEvents.InitBetRangeSelectedIndexEvent) || e.IsSimpleEvent(SimpleEvents.BetRangeSelectedIndexChangedEvent))
            {
                IntEventData data = (IntEventData)e.TryCast<SimpleEventWithId>().Data;
                // _currentFeatureBet starts at 0, so an initial range whose multiplier is also 0
                // raises no event.
                double newFeatureBet = GetFeatureBet(data.Value);
                if (Math.Abs(newFeatureBet - _currentFeatureBet) > Constants.MinDiff)
                {
                    _currentFeatureBet = newFeatureBet;
                    FeatureBetChanged(_currentFeatureBet);
                }
            }
            // The base handler runs for every event, including the range events handled above.
            return base.HandleEvent(e);
        }

        private double GetFeatureBet(int betRangeId)
        {
            double value;
            // A cached range id skips the config query.
            if (_mappingRangeToFeatureBetMultiplier.ContainsKey(betRangeId))
            {
                value = _mappingRangeToFeatureBetMultiplier[betRangeId];
            }
            else
            {
                value = GetFeatureBetByRangeId(betRangeId);
                _mappingRangeToFeatureBetMultiplier[betRangeId] = value;
            }
            return value;
        }
    }
}
