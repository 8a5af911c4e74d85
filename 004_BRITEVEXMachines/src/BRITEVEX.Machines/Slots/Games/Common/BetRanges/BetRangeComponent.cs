/*
 * Maps the player's total bet to a bet range taken from the start config triggers of type
 * TOTAL_BET_RANGE. Update rebuilds the range collection and a cached list of each range's minimum
 * total bet, and most queries call it lazily when no collection exists yet. OnStart computes the
 * current range, subscribes to BetManager.TotalBetChanged and dispatches an init event with the
 * range id. After that, a change event is dispatched only when a bet change moves the bet into a
 * different range. OnStop unsubscribes only if OnStart ran.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Collection;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.BetRanges
{
    public class BetRangeComponent : SlotComponentBase, IBetRange
    {
        public const string TotalBetRangeTriggerType = "TOTAL_BET_RANGE";
        public const string InitBetRangeSelectedIndexEvent = "InitBetRangeSelectedIndexEvent";
        public const string BetRangeSelectedIndexChangedEvent = "BetRangeSelectedIndexChangedEvent";

        protected readonly IStartGameConfig StartGameConfig;
        protected readonly BetManager BetManager;
        protected readonly IBalanceProvider BalanceProvider;
        protected readonly BetCalculator BetCalculator;

        private MinTotalBetCollection _ranges;
        private readonly List<double> _betRangeInfos = new List<double>();
        /// <summary>
        /// -1 means not yet computed; CurrentBetRangeId fills it on first read.
        /// </summary>
        private int _currentBetRangeId = -1;
        private bool _started;

        public BetRangeComponent(IStartGameConfig startGameConfig, BetManager betManager, IBalanceProvider balanceProvider, BetCalculator betCalculator)
        {
            StartGameConfig = startGameConfig;
            BetManager = betManager;
            BalanceProvider = balanceProvider;
            BetCalculator = betCalculator;
        }

        public int CurrentBetRangeId
        {
            get
            {
                if (_currentBetRangeId < 0)
                {
                    _currentBetRangeId = GetRangeIdByTotalBet(BetManager.TotalBet);
                }

                return _currentBetRangeId;
            }
        }

        public IReadOnlyList<double> BetRangeInfos
        {
            get
            {
                if (_ranges == null)
                {
                    Update();
                }

                return _betRangeInfos;
            }
        }

        public double MinBetRange
        {
            // Falls back to the bet manager's minimum when the config defines no ranges.
            get { return BetRangeInfos.Count > 0 ? BetRangeInfos[0] : BetManager.MinTotalBet; }
        }

        public bool Update()
        {
            // Missing triggers are treated as an empty array, so no null reaches the trigger
            // filter.
            var triggers = StartGameConfig.ConfigTriggers ?? new NreFeaturesTrigger[0];
            _ranges = triggers.ByTriggerType(TotalBetRangeTriggerType).GetMinTotalBetCollection();

            var minTotalBets = _ranges.MinTotalBets;
            // Returns false without touching the list when the minimum bets are unchanged, so
            // callers can tell whether the ranges really changed.
            if (minTotalBets.SequenceEqual(_betRangeInfos))
            {
                return false;
            }

            _betRangeInfos.Clear();
            _betRangeInfos.AddRange(minTotalBets);
            return true;
        }

        public int GetRangeIdByTotalBet(double totalBet)
        {
            if (_ranges == null)
            {
                Update();
            }

            var trigger = _ranges.GetFeatureByFloorTotalBet(totalBet);
            // When no trigger matches the bet, range 0 is returned.
            return trigger != null ? trigger.TriggerId : 0;
        }

        public double GetMinTotalBetByRangeId(int betRangeId)
        {
            if (_ranges == null)
            {
                Update();
            }

            // With no ranges, the bet manager's minimum is returned for every range id.
            return _betRangeInfos.Count == 0 ? BetManager.MinTotalBet : _ranges.GetMinTotalBetByRangeId(betRangeId);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Update();
        }

        protected override void OnStart()
        {
            base.OnStart();
            _started = true;
            // Recomputed here, overwriting any value cached by an earlier read of
            // CurrentBetRangeId, so the init event reflects the bet at start.
            _currentBetRangeId = GetRangeIdByTotalBet(BetManager.TotalBet);
            BetManager.TotalBetChanged += OnTotalBetChanged;
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(InitBetRangeSelectedIndexEvent, _currentBetRangeId));
        }

        protected override void OnStop()
        {
            // Prevents unsubscribing when OnStart never ran.
            if (_started)
            {
                BetManager.TotalBetChanged -= OnTotalBetChanged;
                _started = false;
            }

            base.OnStop();
        }

        private void OnTotalBetChanged()
        {
            var rangeId = GetRangeIdByTotalBet(BetManager.TotalBet);
            // Bet changes that stay inside the current range dispatch no event.
            if (rangeId == _currentBetRangeId)
            {
                return;
            }

            _currentBetRangeId = rangeId;
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId(BetRangeSelectedIndexChangedEvent, rangeId));
        }
    }
}
