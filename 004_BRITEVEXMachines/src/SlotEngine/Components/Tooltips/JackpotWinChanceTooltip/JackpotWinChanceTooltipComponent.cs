/*
 * Shows a jackpot tooltip with a progress bar that fills toward the next bet threshold whenever
 * the total bet changes. On initialize, it subscribes to TotalBetChanged and loads the bet ranges
 * from the start config. It then finds one scene node per range and stays active only if the
 * module is activated and every range has a node. Each bet change maps to a range and rebuilds one
 * animation sequence on a dedicated channel. That sequence resets the previous tooltip, updates
 * the bar, waits for "show", and hides after a delay. The fields currentBet, currentChance,
 * lastShownJackpotTooltip and isTooltipHidden carry state from one bet change to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationPlayer.Contracts;
using SM.ContributiveBonus.Api;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Trs.API;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.JackpotWinChanceTooltip
{
    public class JackpotWinChanceTooltipComponent : SlotComponentBase
    {
        /// <summary>
        /// Every new sequence is queued on this channel after the channel is stopped, so a bet
        /// change cancels the pending hide of the previous sequence.
        /// </summary>
        private const string JackpotWinChanceTooltipChannel = "JackpotWinChanceTooltipChannel";
        private const string MachinesActivityChannel = "BRITEVEX.Machines:MachinesActivity";
        private const string GrandJackpotLevelName = "grand";
        private const string JackpotTooltipSuffix = "_jackpot_tooltip";
        /// <summary>
        /// Passed to DelayAction as the wait between showing the tooltip and switching it to
        /// "hide".
        /// </summary>
        private const int BetJackpotTooltipTimeout = 3000;
        /// <summary>
        /// Tolerance used by GetTotalBetByCurrentRange to decide whether a range's upper bound is
        /// itself an available bet.
        /// </summary>
        private const float AcceptableError = 1e-5f;

        private readonly Logger Log = LogManager.Default.GetLogger(nameof(JackpotWinChanceTooltipComponent));
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;
        private readonly TrillionaireFactory.TrillionaireFactoryComponent _trillionaireFactoryComponent;
        private readonly IEventBusService _eventBusService;
        private readonly IChannelControllable _animationPlayer;
        private readonly IStartGameConfig _startGameConfig;
        private ProgressBarNode currentTooltipProgress;
        private Dictionary<string, ControlNode> _jackpotControlNodes = new Dictionary<string, ControlNode>();
        /// <summary>
        /// Starts at "grand", which ShowTooltip treats as having no progress bar, so the first
        /// non-grand tooltip counts as a switch and its value is set instantly.
        /// </summary>
        private string lastShownJackpotTooltip = GrandJackpotLevelName;
        private IEnumerable<NreJackpotBetRanges> config;
        private bool isReadyToShow;
        private bool isTooltipHidden = true;
        /// <summary>
        /// Last value written to the progress bar; an interpolation on the same tooltip starts from
        /// it.
        /// </summary>
        private float currentChance;
        /// <summary>
        /// Starts at 0 and is compared exactly, so an initial total bet of exactly 0 is ignored.
        /// </summary>
        private double currentBet;

        public JackpotWinChanceTooltipComponent(
            IEventBusService eventBusService,
            IStartGameConfig startGameConfig,
            BetManager betManager,
            BetCalculator betCalculator,
            AnimationPlayerComponent animationPlayerComponent,
            TrillionaireFactory.TrillionaireFactoryComponent trillionaireFactoryComponent
        )
        {
            _eventBusService = eventBusService;
            _betManager = betManager;
            _betCalculator = betCalculator;
            _trillionaireFactoryComponent = trillionaireFactoryComponent;
            _startGameConfig = startGameConfig;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        protected override void OnInitialize()
        {
            // Kept in _subscriptions so it can be disposed when the feature turns out to be
            // inactive.
            _subscriptions.Add(_eventBusService.Subscribe<double>(MachinesActivityChannel,
                "TotalBetChanged", OnBetChanged));

            base.OnInitialize();
            config = _startGameConfig.ConfigTriggers.ByTriggerType("JACKPOT_BET_RANGES")
                .GetJackpotBetRanges().ToArray();
            // The first entry into Idle shows the tooltip for the bet already in place.
            StateMachine.Idle.Entered += ShowStartTooltip;
            InitializeJackpotTooltips();
        }

        private void ShowStartTooltip()
        {
            // Unsubscribes itself, so this runs at most once; it does nothing unless
            // DisableSlotoClubBetTooltip set isReadyToShow.
            StateMachine.Idle.Entered -= ShowStartTooltip;
            if (!isReadyToShow) return;
            OnBetChanged(_betManager.TotalBet);
        }

        private void InitializeJackpotTooltips()
        {
            foreach (var range in config)
            {
                // A range named "Major" is looked up as the node "major_jackpot_tooltip", searched
                // breadth-first from the root scene. Ranges without a node are skipped, and two
                // ranges with the same lowercased name make Dictionary.Add throw.
                var jackpotName = range.name.ToLower();
                var node = GameEnvironment.RootScene.BfSearch<ControlNode>(jackpotName +
                                                                           JackpotTooltipSuffix);
                if (node != null)
                {
                    _jackpotControlNodes.Add(jackpotName, node);
                }
            }

            // If the module is not activated, the bet subscription and the Idle hook are dropped,
            // so the component never shows anything.
            if (_trillionaireFactoryComponent.ModuleInitializationStatus == InitializeType.Activated)
            {
                DisableSlotoClubBetTooltip();
                ValidateTooltipResources();
            }
            else
            {
                _subscriptions.DisposeAll();
                StateMachine.Idle.Entered -= ShowStartTooltip;
            }
        }

        /// <summary>
        /// Method for hiding bet tooltip for slot club boosters
        /// </summary>
        private void DisableSlotoClubBetTooltip()
        {
            _eventBusService.PublishSimple(MachinesActivityChannel, "OnSlotoClubBetTooltipFilter");
            // This is the only place isReadyToShow becomes true.
            isReadyToShow = true;
        }

        /// <summary>
        /// Check if Jackpot tooltip resource exist
        /// </summary>
        private void ValidateTooltipResources()
        {
            // Requires exactly one found node per configured range; otherwise the component is
            // disabled in the same way as an inactive module.
            if (!_jackpotControlNodes.Any() || _jackpotControlNodes.Count != config.Count())
            {
                _subscriptions.DisposeAll();
                StateMachine.Idle.Entered -= ShowStartTooltip;
            }
        }

        /// <summary>
        /// Callback of changing totalBet 
        /// </summary>
        /// <param name="totalBet">value to compare with configurated bet ranges</param>
        private void OnBetChanged(double totalBet)
        {
            if (currentBet.Equals(totalBet))
            {
                return;
            }

            currentBet = totalBet;
            // Both bounds are inclusive, and if ranges overlap, the first one in config order
            // wins.
            var result = config.FirstOrDefault(x => x.from <= totalBet && x.to >= totalBet);
            if (result != null)
            {
                ShowTooltip(result);
            }
            else
            {
                Log.Error("The bet ranges configuration is wrong");
                NreJackpotBetRanges lastJp = null;

                // Ranges are walked by ascending upper bound, and each one whose bound is at least
                // the bet overwrites lastJp, so the last match is kept. For ranges [0,10] and
                // [60,100] and a bet of 30, the result is the [60,100] range. For a bet of 120,
                // nothing matches, and the range with the highest upper bound is used.
                foreach (var kvp in config.OrderBy(x => x.to))
                {
                    if (totalBet <= kvp.to)
                    {
                        lastJp = kvp;
                    }
                }

                if (lastJp == null)
                {
                    lastJp = config.OrderByDescending(x => x.to).FirstOrDefault();
                }

                // isEmpty makes the bar show 0 for a bet that lies outside every range.
                ShowTooltip(lastJp,true);
            }
        }

        /// <summary>
        /// Start animation of tooltip ( start state -> show -> progress filling -> hide)
        /// </summary>
        /// <param name="currentRange">current bet range</param>
        private void ShowTooltip(NreJackpotBetRanges currentRange,bool isEmpty=false)
        {
            _animationPlayer.StopChannel(JackpotWinChanceTooltipChannel);
            var interval = SeriesActionBuilder.CreateActionBuilder();
            var jackpotType = currentRange.name.ToLower();
            // When switching tooltips, the previous tooltip's node is sent back to "default".
            // isTooltipHidden is set now, while the sequence is being built, so the show step
            // below is queued.
            if (jackpotType != lastShownJackpotTooltip)
            {
                _jackpotControlNodes.TryGetValue(lastShownJackpotTooltip,out var lastShownJackpotControlNode);
                interval.Add(new ChangeStateAction("default",
                    () => lastShownJackpotControlNode.StateMachine));
                isTooltipHidden = true;
            }

            _jackpotControlNodes.TryGetValue(jackpotType, out var jackpotTooltipControlNode);
            currentTooltipProgress =
                jackpotTooltipControlNode.BfSearch<ProgressBarNode>("ProgressBarBetIndication");

            // The grand tooltip needs no bar. Any other tooltip without one aborts here, after the
            // channel was already stopped, so nothing is played.
            if (currentTooltipProgress == null && jackpotType != GrandJackpotLevelName)
            {
                return;
            }

            // On the same non-grand tooltip, the bar animates from currentChance to the new chance
            // over 300; the target is computed while the sequence is built.
            interval.AddIf(jackpotType != GrandJackpotLevelName && jackpotType == lastShownJackpotTooltip , new InterpolateIntervalAction<float>().WithParameters(300, currentChance, isEmpty  ? 0: GetJackpotChance(currentRange),
                InterpolationStageProgress));
            // When switching to a non-grand tooltip, the bar jumps straight to the new chance
            // instead of animating.
            interval.AddIf(jackpotType != lastShownJackpotTooltip && jackpotType != GrandJackpotLevelName, new FuncIntervalAction(() =>
            {
                currentChance = isEmpty ? 0 : GetJackpotChance(currentRange);
                currentTooltipProgress.Numeric.Value = currentChance;
            },true));
            // Only when the tooltip is hidden does it record itself as shown and wait for the
            // "show" state.
            interval.AddIf(isTooltipHidden, new ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    isTooltipHidden = false;
                    lastShownJackpotTooltip = jackpotType;
                }),
                new WaitStateAction("show",
                    new StateMachineSource(() => jackpotTooltipControlNode.StateMachine))));

            // Appended every time, so each bet change restarts the countdown to "hide".
            var hideSequenceInterval = new SeriesAction(
                new DelayAction(BetJackpotTooltipTimeout),
                new ChangeStateAction("hide",
                    () => jackpotTooltipControlNode.StateMachine),
                new FuncIntervalAction(() => isTooltipHidden = true)
            );
            interval.Add(hideSequenceInterval);
            _animationPlayer.AddInChannel(JackpotWinChanceTooltipChannel, interval.Build());
            _animationPlayer.PlayChannel(JackpotWinChanceTooltipChannel);
        }


        private float GetJackpotChance(NreJackpotBetRanges currentRange)
        {
            // The two factors of 100 cancel, so the result is a 0–1 fraction. It uses the live
            // TotalBet rather than the handler argument. For from 10, a resolved top of 40 and a
            // bet of 30, the result is (30−10)/(40−10) ≈ 0.667.
            var result = 100 * (_betManager.TotalBet - currentRange.from) /
                         ((GetTotalBetByCurrentRange(currentRange.to) - currentRange.from) * 100);
            return (float) result;
        }

        private float InterpolationStageProgress(float fromProgress, float toProgress, float endValue)
        {
            // Called on each interpolation step. It also stores the value in currentChance, so a
            // later interpolation resumes from where this one stopped.
            var result = MathHelper.LinearInterpolation(fromProgress, toProgress, endValue);

            currentTooltipProgress.Numeric.Value = result;
            currentChance = result;

            return result;
        }

        private double GetTotalBetByCurrentRange(double maxTotalBetForCurrentRange)
        {
            // If the smallest bet at or above the bound lies within AcceptableError of it, the
            // bound itself is a real bet and is returned. Otherwise the largest bet below it is
            // used. With bets 10, 20, 40, 60: a bound of 50 gives 40, and a bound of 40 gives 40.
            var totalBet = _betCalculator.GetLowerOrEqualTotalBetThen(maxTotalBetForCurrentRange);
            if (!(_betCalculator.GetHigherOrEqualTotalBetThen(maxTotalBetForCurrentRange) >=
                  maxTotalBetForCurrentRange + AcceptableError))
            {
                return maxTotalBetForCurrentRange;
            }

            return totalBet;
        }
    }
}
