/*
 * Supplies the art engine with progressive-meter data. OnInitialize stores initial values and
 * getter delegates in the shared DataBuilder and subscribes to bet-range and context events. For
 * each spin, Build compares the current and previous responses to get the meter target, the
 * animation duration, fly-icon positions, map progress and the trail prize. OnInitialize must run
 * first, because Build and the unlock checks read _initResponse and _minBetRangeId. Icon iteration
 * also needs the reel engine captured from the ContextInitialized event. Dispose releases the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EventBus;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.SlotEngine.Builders.Cinderella
{
    public class CinderellaProgressiveDataBuilder : IArtBuilder, IDisposable
    {
        private const int ProgressiveMeterFeatureStateId = 0;
        private const int MapProgressiveId = 1;
        private const int FlyIconId = 17;
        private const int JackpotId = 0;

        private readonly IEventBusService _subscriber;
        private readonly DataBuilder _builder;
        private readonly IBetRange _betRange;
        private readonly ICompositeTotalBet _compositeTotalBet;
        private readonly BetCalculator _betCalculator;
        private readonly IJackpot _jackpotComponent;
        private StartGameResponseEx _initResponse;
        private int _minBetRangeId;
        private double _minBet;
        private int _selectedBet;
        private bool _toogleStateMap;
        private IDisposable[] _subscriptions;
        private PositionOnReelsEngineDto _position;
        private ReelEngine _reelEngine;

        /// <summary>
        /// Recomputed from _selectedBet on every read; the value is not cached.
        /// </summary>
        private bool IsUnlocked
        {
            get { return IsProgressiveUnlocked(); }
        }

        /// <summary>
        /// Set only by BetRangeIdChanged. It is true when the latest bet-range event flipped the
        /// unlocked state in either direction.
        /// </summary>
        private bool JustUnlockedChanged { get; set; }

        public CinderellaProgressiveDataBuilder(IEventBusService subscriber, DataBuilder builder, IBetRange betRange,
            ICompositeTotalBet compositeTotalBet, BetCalculator betCalculator, IJackpot jackpotComponent)
        {
            _subscriber = subscriber;
            _builder = builder;
            _betRange = betRange;
            _compositeTotalBet = compositeTotalBet;
            _betCalculator = betCalculator;
            _jackpotComponent = jackpotComponent;
        }

        /// <summary>
        /// Let p be the previous state, c the current state and S the current size. If the meter
        /// went backwards (p &gt; c), the animation target is S; otherwise it is c. The duration is
        /// (target - p) * 50. For example, p=8, c=2, S=10 gives a target of 10 and a duration of
        /// 100.
        /// </summary>
        public IDataMessage Build(SpinResponseEx current, SpinResponseEx previous, IDataMessage resp)
        {
            var currentProgressive = current.Progressive.GetProgressState(ProgressiveMeterFeatureStateId);
            // With no previous spin, the meter is taken to start at 0 and the previous size equals
            // the current size.
            var previousProgressive = previous?.Progressive.GetProgressState(ProgressiveMeterFeatureStateId) ?? 0;

            var currentSize = current.Progressive.GetProgressSize(ProgressiveMeterFeatureStateId);
            var previousValue = previousProgressive > currentProgressive ? currentSize : currentProgressive;
            var duration = GetProgressDuration(previousValue, previousProgressive);
            var previousSize = previous?.Progressive.GetProgressSize(ProgressiveMeterFeatureStateId) ?? current.Progressive.GetProgressSize(ProgressiveMeterFeatureStateId);
            // When the size changed between spins, the animation fills up to the old size instead.
            // For example, an old size of 5 with p=3 gives a duration of 100.
            if (previousSize != currentSize)
            {
                duration = GetProgressDuration(previousSize, previousProgressive);
                previousValue = previousSize;
            }

            // "changed" is false when the target equals the previous state, as when p and c are
            // both 5 with an unchanged size.
            var animationNotNeeded = previousProgressive == previousValue;
            var mapProgress = current.Progressive.GetProgressState(MapProgressiveId);

            // Func entries are evaluated when they are read, not here. "flyIcons.iteration" turns
            // each entry of flyIcons_positions into a per-icon message and ignores its index
            // argument.
            return new Message(
                new Dictionary<string, object>
                {
                    {"featureFreespinsAmount", new Func<object>(() => current.Progressive.GetProgressSize(2) - current.Progressive.GetProgressState(2))},
                    {"progressive.previous", previousProgressive},
                    {"progressive.now", previousValue},
                    {"progressive.changed", !animationNotNeeded},
                    {"progressive.duration", duration},
                    {"progressive.size", currentSize},
                    {"progressive.minBetRangeId", _minBetRangeId},
                    {"flyIcons_positions", GetReelLinePositionIconInfo(current)},
                    {"flyIcons.iteration", new Func<int, object, IDataMessage>((i, info) => GetMessageForIconIteration(info as ReelLinePositionIconInfo))},
                    {"map.progress", mapProgress},
                    {"trail.prize.win", GetTrailPrizeWin(current)},
                    {"progressive.justFinished", current.Progressive.IsProgressiveJustFinished(ProgressiveMeterFeatureStateId)},
                    {"NextSpinWillBeFreeSpin", current.Spin.NextSpinWillBeFreeSpin},
                });
        }

        /// <summary>
        /// Runs once, because later calls return early after _initResponse is set. _minBetRangeId
        /// is the smallest TriggerId among the config triggers selected for PROGRESSIVE_FEATURE; if
        /// none are selected, Min throws InvalidOperationException.
        /// </summary>
        public void OnInitialize(StartGameResponseEx startGameResponse)
        {
            if (_initResponse != null) return;

            _initResponse = startGameResponse;
            _minBetRangeId = _initResponse.ConfigTriggers.ByTrigger("PROGRESSIVE_FEATURE", ProgressiveMeterFeatureStateId).GetFeatureTriggerWhereTriggerTypeIsWinType(_initResponse.ConfigTriggers).Select(trigger => trigger.TriggerId).Min();
            var progressState = startGameResponse.Progressive.GetProgressState(ProgressiveMeterFeatureStateId);
            var progresSize = startGameResponse.Progressive.GetProgressSize(ProgressiveMeterFeatureStateId);

            _builder.Save("progressive.now", progressState);
            _builder.Save("progressive.size", progresSize);

            // The initial and changed bet-range events both go to BetRangeIdChanged.
            // ContextInitialized stores the reel engine that GetMessageForIconIteration reads.
            _subscriptions = new[]
            {
                _subscriber.Subscribe<FeatureDtoEvent>("ConfigEvents", "InitBetRangeSelectedIndexEvent", BetRangeIdChanged, null),
                _subscriber.Subscribe<FeatureDtoEvent>("ConfigEvents", "BetRangeSelectedIndexChangedEvent", BetRangeIdChanged, null),
                _subscriber.Subscribe<ArtEngineContext>("ConfigEvents", "ContextInitialized", context =>
                {
                    _reelEngine = context.GameEnvironment.ReelEngine;
                }, null)
            };

            _builder.Save("progressive.isUnlocked", new Func<object>(() => IsUnlocked));
            _builder.Save("progressive.justChanged", new Func<object>(() => JustUnlockedChanged));
            // The minimum bet of that range is converted to a composite total bet and saved both
            // as a number and as text formatted with StrToFormat's default "#,0".
            _minBet = _betRange.GetMinTotalBetByRangeId(_minBetRangeId);
            var compositeTotalBet = _compositeTotalBet.GetCompositeTotalBet(_minBet);

            _builder.Save("minimum.total.bet", compositeTotalBet);
            _builder.Save("minimum.total.bet.text", SlotEngineExt.StrToFormat(compositeTotalBet.ToString(CultureInfo.InvariantCulture)));

            _builder.Save("change.bet.to.minimum", new Action(ChangeTotalBet));
            _builder.Save("reel.positions", new Func<object>(() => _position));
            _builder.Save("map.state", false);
            // The prize pool is read on every access. The text form uses N0 in the invariant
            // culture, so 12345.6 becomes "12,346".
            _builder.Save("prize.amount", new Func<object>(() => GetPrizePoolAmount().ToString("N0", CultureInfo.InvariantCulture)));
            _builder.Save("prize.amount.number", new Func<object>(() => GetPrizePoolAmount()));
            _builder.Save("map.progress", _initResponse.Progressive.GetProgressState(MapProgressiveId));
        }

        private double GetPrizePoolAmount()
        {
            return _jackpotComponent.GetCurrentAccumulativeJackpotPrize(JackpotId).Coins;
        }

        private void ChangeTotalBet()
        {
            _betCalculator.ChangeTotalBetHigherOrEqualThen(_minBet);
        }

        private static IReadOnlyList<ReelLinePositionIconInfo> GetReelLinePositionIconInfo(SpinResponseEx response)
        {
            // Collects the positions of icon id FlyIconId among the spin's visible icons.
            return new GetIconInfosOnViewReelsCommand(new[] { FlyIconId }, response.Icons).GetCommandResult<IReadOnlyList<ReelLinePositionIconInfo>>();
        }

        /// <summary>
        /// Returns null when info is null. The delegate casts with "as", so an object of another
        /// type also arrives as null. _reelEngine stays null until ContextInitialized has fired.
        /// </summary>
        private IDataMessage GetMessageForIconIteration(ReelLinePositionIconInfo info)
        {
            if (info == null)
                return null;

            return new Message(new Dictionary<string, object>
            {
                {"icon.reel", info.ReelIndex},
                {"icon.line", info.LineIndex},
                {"icon.resourceId", $"icon_{info.Position}"},
                {"icon_instance", _reelEngine.IconModel.Icon(info.ReelIndex, info.IconId).GetFirstChild<ControlNode>()}
            });
        }

        /// <summary>
        /// Events whose data is not IntEventData are ignored. The unlock state is measured before
        /// and after storing the new id, so any flip is detected.
        /// </summary>
        private void BetRangeIdChanged(FeatureDtoEvent eventData)
        {
            var intEvent = eventData.SimpleEventData?.Data as IntEventData;
            if (intEvent == null) return;

            var wasUnlocked = IsProgressiveUnlocked();
            _selectedBet = intEvent.Value;
            var isNowUnlocked = IsProgressiveUnlocked();
            JustUnlockedChanged = isNowUnlocked != wasUnlocked;
        }

        /// <summary>
        /// Gives 50 per missing step. For example, size 10 from value 7 gives 150.
        /// </summary>
        private static float GetProgressDuration(int previousProgressSize, int previousProgressValue)
        {
            return (previousProgressSize - previousProgressValue)*50;
        }

        /// <summary>
        /// True when any trigger reached from the TOTAL_BET_RANGE trigger of the selected range,
        /// filtered to the Progressive win type, has the meter's trigger id.
        /// </summary>
        private bool IsProgressiveUnlocked()
        {
            var betRangeId = _selectedBet;
            return _initResponse.ConfigTriggers
                .ByTrigger("TOTAL_BET_RANGE", betRangeId)
                .ByWinType(FeaturesType.Progressive)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(_initResponse.ConfigTriggers)
                .ByTriggerIds(ProgressiveMeterFeatureStateId).Any();
        }

        public double GetTrailPrizeWin(SpinResponseEx response)
        {
            // Returns the first coin value among the map's Trail checkpoints, or 0 when there are
            // none.
            return response.Progressive.GetCheckpoints(MapProgressiveId, FeaturesType.Trail).GetCoinsValues().FirstOrDefault();
        }

        public void Dispose()
        {
            // Releases the three subscriptions created in OnInitialize.
            _subscriptions.DisposeAll();
        }
    }
}
