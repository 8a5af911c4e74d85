/*
 * Tracks the selected bet and multiplier and keeps them in step with feature lists from responses.
 * OnInitialize fills the full bet, multiplier and line lists from the start-game response. Later
 * the response tracker pushes two kinds of update: feature updates rebuild the available lists and
 * lines and snap the current choices to the nearest value, and bet data updates adopt the server's
 * bet and multiplier by id. The stepping methods wrap at the ends, and they and the min/max and
 * by-id setters raise a change only when the index moves. A current choice missing from its list
 * has index -1 until resolved by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines
{
    public class NreUpdatebleBetManager : NreBetManager, IUpdatebleBetManager
    {
        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action FeaturesUpdated = () => { };

        private readonly IResponseTrackerEvent _responseTrackerEvent;
        private readonly IEventTriggerSource<IReadOnlyCollection<NreGameFeature>> _hmbEventTriggerSource;

        private Bet _currentBet;
        private Multiplier _currentMultiplier;
        /// <summary>
        /// Sentinel index meaning the id was not found; CurrentBetIndex and CurrentMultiplierIndex
        /// can hold it when the current choice is missing from its list.
        /// </summary>
        private const int IndexFail = -1;

        public NreUpdatebleBetManager(IGameSession gameSession, IUserInfoProvider userInfoProvider,
            IEventTriggerSource<IReadOnlyCollection<NreGameFeature>> hmbEventTriggerSource,
            IResponseTrackerEvent responseTrackerEvent, IEventBusService eventBusService)
            : base(gameSession, userInfoProvider, eventBusService)
        {
            _hmbEventTriggerSource = hmbEventTriggerSource;
            _responseTrackerEvent = responseTrackerEvent;
            // Both handlers stay attached until Dispose removes them, so an undisposed manager
            // keeps receiving updates.
            _responseTrackerEvent.GameBetDataUpdate += OnBetDataUpdate;
            _responseTrackerEvent.GameFeaturesUpdate += OnGameFeaturesUpdate;
        }

        public override Bet CurrentBet => _currentBet;

        public override Multiplier CurrentMultiplier => _currentMultiplier;

        public override void Initialize(StartGameResponseEx response, int gameId)
        {
            OnInitialize(response);
            SubscribeOnBetRequest();
            SubscribeOnMaxBetRequest();
        }


        protected override void OnInitialize(StartGameResponseEx response)
        {
            var nreStartGameResponse = response.AsNre();
            // Only LINE features at or below the user's level count, and the current line index
            // comes from response.Bet.Lines through the base GetLineIdx.
            Lines = GetLinesFromNreGameFeature(nreStartGameResponse.gameFeatures);
            CurrentLinesIndex = GetLineIdx(response.Bet.Lines);

            // Sorted by level, then value: entries (level 2, 5), (level 1, 10), (level 1, 2) end
            // up as (1, 2), (1, 10), (2, 5).
            BetsFeaturesAll =
                nreStartGameResponse.gameFeatures
                    .Where(f => f.type.Equals(BetFeatureName))
                    .OrderBy(f => f.levelId)
                    .ThenBy(f => f.value)
                    .Select(f => new Bet { Id = f.id, LevelId = f.levelId, Value = f.value })
                    .ToArray();

            // Same as the bets, except the value is cast to int, dropping any fractional part.
            MultipliersFeaturesAll =
                nreStartGameResponse.gameFeatures
                    .Where(f => f.type.Equals(MultiplierFeatureName))
                    .OrderBy(f => f.levelId)
                    .ThenBy(f => f.value)
                    .Select(f => new Multiplier { Id = f.id, LevelId = f.levelId, Value = (int)f.value })
                    .ToArray();
        }

        /// <summary>
        /// Applies a features push: rebuilds the available lists and lines, re-finds the current
        /// bet and multiplier, and raises both change events even when nothing moved. Expects
        /// _currentBet and _currentMultiplier to be set already, since their Id and Value are read.
        /// </summary>
        private void UpdateFeaturesData(IReadOnlyCollection<NreGameFeature> features)
        {
            UpdateFeaturesList(features);

            // First try an exact id match; a miss leaves -1 for the next step.
            CurrentBetIndex = FeaturesContainsId(BetsFeatures, _currentBet);
            CurrentMultiplierIndex = FeaturesContainsId(MultipliersFeatures, _currentMultiplier);

            // A miss falls back to the entry nearest by value: with bets 1, 2, 5 and a current bet
            // of 4 whose id is gone, index 2 (value 5) is chosen and becomes the current bet.
            CurrentBetIndex = CurrentNearestBetIndex();
            CurrentMultiplierIndex = CurrentNearestMultiplierIndex();

            // Both indices are valid here as long as the lists are non-empty, because the
            // nearest-value lookup never returns -1.
            _currentBet = BetsFeatures[CurrentBetIndex];
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            // Raised without comparing to the previous index.
            OnBetChanged(_currentBet);
            OnMultiplierChanged(_currentMultiplier);
        }

        private int[] GetLinesFromNreGameFeature(IEnumerable<NreGameFeature> features)
        {
            // Keeps LINE features with levelId at or below the user level, as ints in ascending
            // order; the result can be empty.
            return features.Where(gameFeature => gameFeature.type == "LINE" && gameFeature.levelId <= UserInfoProvider.UserLevel).Select(gameFeature => Convert.ToInt32(gameFeature.value)).OrderBy(value => value).ToArray();
        }

        protected void UpdateFeaturesList(IReadOnlyCollection<NreGameFeature> features)
        {
            // Unlike OnInitialize, these lists are sorted by value alone, ignoring level.
            BetsFeaturesAvailable = features
                        .Where(f => f.type.Equals(BetFeatureName))
                        .OrderBy(f => f.value)
                        .Select(f => new Bet { Id = f.id, LevelId = f.levelId, Value = f.value })
                        .ToArray();
            MultipliersFeaturesAvailable = features
                        .Where(f => f.type.Equals(MultiplierFeatureName))
                        .OrderBy(f => f.value)
                        .Select(f => new Multiplier { Id = f.id, LevelId = f.levelId, Value = (int)f.value })
                        .ToArray();

            // Kept to detect whether the line set changed.
            var lastState = Lines;
            Lines = GetLinesFromNreGameFeature(features);

            // Notifies only when there was a previous set, the new one is non-empty, and its count
            // or first value differs: [1, 5, 10] to [1, 5, 10, 20] notifies with max 20, while [1,
            // 5, 10] to [1, 5, 15] does not.
            if (lastState != null && Lines.Length > 0 && (lastState.Length != Lines.Length || lastState[0] != Lines[0]))
            {
                var max = Lines.Max(line => line);

                // With a single line, index 0 is the only valid position.
                if (Lines.Length == 1)
                {
                    CurrentLinesIndex = 0;
                }

                OnLinesChanged(max, false);
            }
            // Runs after lists and lines are rebuilt, and receives the unfiltered feature
            // collection.
            _hmbEventTriggerSource.Execute(features);
        }

        /// <summary>
        /// Adopts the bet and multiplier named by id in the bet data. Each part is handled only
        /// when its id differs from the current one, and a change is raised only if its index in
        /// the list moved.
        /// </summary>
        private void UpdateBetsData(BetInfoDto data)
        {
            if (IsNewFeature(_currentBet, data.Bet.id))
            {
                var lastBetIdx = CurrentBetIndex;
                _currentBet = new Bet { Id = data.Bet.id, LevelId = data.Bet.levelId, Value = data.Bet.value };
                // An id not in BetsFeatures yields -1; if the index was already -1, no change is
                // raised even though _currentBet was replaced.
                CurrentBetIndex = FeaturesContainsId(BetsFeatures, _currentBet);
                if (lastBetIdx != CurrentBetIndex)
                {
                    OnBetChanged(_currentBet);
                }
            }
            if (IsNewFeature(_currentMultiplier, data.Multiplier.id))
            {
                var lastMultiplierIdx = CurrentMultiplierIndex;
                _currentMultiplier = new Multiplier { Id = data.Multiplier.id, LevelId = data.Multiplier.levelId, Value = (int)data.Multiplier.value };
                CurrentMultiplierIndex = FeaturesContainsId(MultipliersFeatures, _currentMultiplier);
                if (lastMultiplierIdx != CurrentMultiplierIndex)
                {
                    OnMultiplierChanged(_currentMultiplier);
                }
            }
        }

        /// <summary>
        /// A null current feature counts as new, so the first bet data update always adopts it.
        /// </summary>
        private bool IsNewFeature(IBetFeature currentFeature, int newFeatureId)
        {
            return currentFeature == null || currentFeature.Id != newFeatureId;
        }

        private static int FeaturesContainsId(IReadOnlyCollection<IBetFeature> collection, IBetFeature feature)
        {
            return FeaturesContainsId(collection, feature.Id);
        }
        /// <summary>
        /// Linear search returning the position of the first entry with this id, or -1 when none
        /// matches or the collection is null.
        /// </summary>
        private static int FeaturesContainsId(IReadOnlyCollection<IBetFeature> collection, int id)
        {
            if (collection != null)
            {
                for (var i = 0; i < collection.Count; i++)
                {
                    if (collection.ElementAt(i).Id == id)
                    {
                        return i;
                    }
                }
            }
            return IndexFail;
        }

        /// <summary>
        /// Keeps a valid current index; only at -1 does it search by the current value, which then
        /// needs a non-empty list.
        /// </summary>
        private int CurrentNearestBetIndex()
        {
            var res = CurrentBetIndex;
            if (res == IndexFail)
            {
                res = LookUpNearestBet(_currentBet.Value);
            }

            return res;
        }
        private int CurrentNearestMultiplierIndex()
        {
            var res = CurrentMultiplierIndex;
            if (res == IndexFail)
            {
                res = LookUpNearestMultiplier(_currentMultiplier.Value);
            }

            return res;
        }

        /// <summary>
        /// Moves the nearest index down by one if that entry is above the current value, so the
        /// result points at or below it. It can be -1 when entry 0 is nearest and higher, which
        /// IncreaseBet then turns into 0.
        /// </summary>
        private int CurrentNearestLowerBetIndex()
        {
            var res = CurrentNearestBetIndex();
            if (BetsFeatures[res].Value > _currentBet.Value) res--;
            return res;
        }
        private int CurrentNearestHigherBetIndex()
        {
            var res = CurrentNearestBetIndex();
            if (BetsFeatures[res].Value < _currentBet.Value) res++;
            return res;
        }
        private int CurrentNearestLowerMultiplierIndex()
        {
            var res = CurrentNearestMultiplierIndex();
            if (MultipliersFeatures[res].Value > _currentMultiplier.Value) res--;
            return res;
        }
        private int CurrentNearestHigherMultiplierIndex()
        {
            var res = CurrentNearestMultiplierIndex();
            if (MultipliersFeatures[res].Value < _currentMultiplier.Value) res++;
            return res;
        }

        /// <summary>
        /// Steps up from the current value even when that value is not in the list. With bets 1, 2,
        /// 5 and a current value of 3, the nearest is index 1 (value 2), which is not above 3, so
        /// the bet goes to index 2 (value 5). Past the max index it wraps to 0.
        /// </summary>
        public override void IncreaseBet()
        {
            var last = CurrentBetIndex;
            CurrentBetIndex = CurrentNearestLowerBetIndex();
            CurrentBetIndex++;
            if (CurrentBetIndex > GetMaxBetIdx())
            {
                CurrentBetIndex = 0;
            }
            _currentBet = BetsFeatures[CurrentBetIndex];
            if (last != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }
        }
        /// <summary>
        /// Mirror of IncreaseBet: with bets 1, 2, 5 and a current value of 3, the higher index is 2
        /// and the bet drops to index 1 (value 2); below 0 it wraps to the max index.
        /// </summary>
        public override void DecreaseBet()
        {
            var last = CurrentBetIndex;
            CurrentBetIndex = CurrentNearestHigherBetIndex();
            CurrentBetIndex--;
            if (CurrentBetIndex < 0)
            {
                CurrentBetIndex = GetMaxBetIdx();
            }
            _currentBet = BetsFeatures[CurrentBetIndex];
            if (last != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }
        }
        /// <summary>
        /// Same stepping and wrapping as IncreaseBet, applied to the multiplier list.
        /// </summary>
        public override void IncreaseMultiplier()
        {
            var last = CurrentMultiplierIndex;
            CurrentMultiplierIndex = CurrentNearestLowerMultiplierIndex();
            CurrentMultiplierIndex++;
            if (CurrentMultiplierIndex > GetMaxMultiplierIdx())
            {
                CurrentMultiplierIndex = 0;
            }
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            if (last != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }
        public override void DecreaseMultiplier()
        {
            var last = CurrentMultiplierIndex;
            CurrentMultiplierIndex = CurrentNearestHigherMultiplierIndex();
            CurrentMultiplierIndex--;
            if (CurrentMultiplierIndex < 0)
            {
                CurrentMultiplierIndex = GetMaxMultiplierIdx();
            }
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            if (last != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }
        /// <summary>
        /// Jumps to the max index, which depends on whether the bet feature is supported (see
        /// GetMaxBetIdx).
        /// </summary>
        public override void SetMaxBet()
        {
            var last = CurrentBetIndex;
            CurrentBetIndex = GetMaxBetIdx();
            _currentBet = BetsFeatures[CurrentBetIndex];
            if (last != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }
        }
        public override void SetMinBet()
        {
            var last = CurrentBetIndex;
            CurrentBetIndex = 0;
            _currentBet = BetsFeatures[CurrentBetIndex];
            if (last != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }
        }
        /// <summary>
        /// Raises a change only if UpdateBet found the id and the index moved; an unknown id leaves
        /// everything as it was.
        /// </summary>
        public override void SetBet(int betId)
        {
            var last = CurrentBetIndex;
            UpdateBet(betId);
            if (last != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }
        }

        /// <summary>
        /// Selects by id without raising any change event; unknown ids are ignored.
        /// </summary>
        public override void UpdateBet(int betId)
        {
            var index = FeaturesContainsId(BetsFeatures, betId);
            if (index != IndexFail)
            {
                CurrentBetIndex = index;
                _currentBet = BetsFeatures[CurrentBetIndex];
            }
        }

        public override void SetMaxMultiplier()
        {
            var last = CurrentMultiplierIndex;
            CurrentMultiplierIndex = GetMaxMultiplierIdx();
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            if (last != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }
        public override void SetMinMultiplier()
        {
            var last = CurrentMultiplierIndex;
            CurrentMultiplierIndex = 0;
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            if (last != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }
        public override void SetMultiplier(int multiplierId)
        {
            var last = CurrentMultiplierIndex;
            UpdateMultiplier(multiplierId);
            if (last != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }
        public override void UpdateMultiplier(int multiplierId)
        {
            var index = FeaturesContainsId(MultipliersFeatures, multiplierId);
            if (index != IndexFail)
            {
                CurrentMultiplierIndex = index;
                _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            }
        }

        /// <summary>
        /// When the bet feature is not supported, the max is the current nearest index; otherwise
        /// it is the last index of BetsFeatures.
        /// </summary>
        protected override int GetMaxBetIdx()
        {
            if (!SupportFeature(Features.Bet))
            {
                return CurrentNearestBetIndex();
            }
                
            return BetsFeatures.Length - 1;
        }
        protected override int GetMaxMultiplierIdx()
        {
            if (!SupportFeature(Features.Multiplier))
            {
                return CurrentNearestMultiplierIndex();
            }
                
            return MultipliersFeatures.Length - 1;
        }

        /// <summary>
        /// Returns the index whose value is closest to lookFor; ties keep the lower index. With
        /// values 1, 2, 5 and lookFor 3.5, distances 2.5, 1.5, 1.5 give index 1. Aggregate without
        /// a seed throws InvalidOperationException on an empty list.
        /// </summary>
        private int LookUpNearestBet(double lookFor)
        {
            return Enumerable.Range(0, BetsFeatures.Length)
                  .Aggregate((a, b) => Math.Abs(BetsFeatures[a].Value - lookFor) >
                                       Math.Abs(BetsFeatures[b].Value - lookFor) ? b : a);
        }

        private int LookUpNearestMultiplier(double lookFor)
        {
            return Enumerable.Range(0, MultipliersFeatures.Length)
                .Aggregate((a, b) => Math.Abs(MultipliersFeatures[a].Value - lookFor) >
                                     Math.Abs(MultipliersFeatures[b].Value - lookFor) ? b : a);
        }

        private void OnGameFeaturesUpdate(IReadOnlyCollection<NreGameFeature> source)
        {
            UpdateFeaturesData(source);
        }

        private void OnBetDataUpdate(BetInfoDto source)
        {
            UpdateBetsData(source);
        }

        /// <summary>
        /// True only when the ids of both the current bet and the current multiplier are present in
        /// their lists.
        /// </summary>
        public bool IsCurrentFeaturesAvailable()
        {
            return FeaturesContainsId(BetsFeatures, _currentBet) != IndexFail &&
                   FeaturesContainsId(MultipliersFeatures, _currentMultiplier) != IndexFail;
        }

        /// <summary>
        /// Snaps both choices to the nearest value in the current lists, replacing them even on an
        /// exact match. A change is raised only for a part whose value and index both changed.
        /// </summary>
        public void ActualizeFeatures()
        {
            var lastBet = CurrentBetIndex;
            var lastMulti = CurrentMultiplierIndex;
            var betValue = _currentBet.Value;
            var multiValue = _currentMultiplier.Value;
            CurrentBetIndex = LookUpNearestBet(_currentBet.Value);
            CurrentMultiplierIndex = LookUpNearestMultiplier(_currentMultiplier.Value);
            _currentBet = BetsFeatures[CurrentBetIndex];
            _currentMultiplier = MultipliersFeatures[CurrentMultiplierIndex];
            // Values that differ by less than 0.00001 count as unchanged.
            if (Math.Abs(betValue - _currentBet.Value) > 0.00001f && lastBet != CurrentBetIndex)
            {
                OnBetChanged(CurrentBet);
            }

            if (Math.Abs(multiValue - _currentMultiplier.Value) > 0.00001f && lastMulti != CurrentMultiplierIndex)
            {
                OnMultiplierChanged(CurrentMultiplier);
            }
        }

        /// <summary>
        /// Detaches from the response tracker after the base cleanup, so the tracker stops calling
        /// into this manager.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _responseTrackerEvent.GameBetDataUpdate -= OnBetDataUpdate;
            _responseTrackerEvent.GameFeaturesUpdate -= OnGameFeaturesUpdate;
        }
    }
}
