/*
 * Runs a one-round bonus game in which each phase also plays an animation through an animation
 * player on its own named channel. DoBonusFlow runs in order: start view, start popup, start or
 * restore animation, the selection loop, finish animation, end popup, end view. In each loop round
 * the item-click animation plays, then the request is sent, then the response animation plays. The
 * player is created in OnStart or OnRestore and disposed in OnDispose. The animations come from
 * the builder set through WithActionSource, which must be called before the flow runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Builders;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    using Evtero.Ext;
    using BRITEVEX.AnimationPlayer;
    using BRITEVEX.AnimationPlayer.Contracts;
    using BRITEVEX.AnimationPlayer.Implementations;
    using XLog;
    using Logger = XLog.Logger;

    public class BonusOneRoundScenarioWithAnimationPlayer : BonusOneRoundScenarioBase, IAnimationPlayerLogger
    {
        /// <summary>
        /// Each phase plays on its own channel name, and every call waits for that channel to
        /// finish before the flow goes on.
        /// </summary>
        private const string ProcessStartViewAnimationChanel = "ProcessStartViewAnimation";
        private const string ProcessRestoreViewAnimationChanel = "ProcessRestoreViewAnimation";
        private const string ProcessEndViewAnimationChanel = "ProcessEndViewAnimation";
        private const string ProcessItemClickAnimationChanel = "ProcessItemClickAnimation";
        private const string ProcessResponseAnimationChanel = "ProcessResponseAnimation";
        /// <summary>
        /// Messages from the player reach this logger through Log, because the scenario passes
        /// itself as the player's logger.
        /// </summary>
        private static readonly Logger Logger = LogManager.Default.GetLogger("AnimationPlayer");
        /// <summary>
        /// Set only through WithActionSource; every animation step dereferences it, so it must be
        /// assigned before any phase plays.
        /// </summary>
        protected BonusActionBuilderBaseWithAnimationPlayer ActionBuilderAnimationPlayer;
        private IAnimationPlayer _animationPlayer;

        public BonusOneRoundScenarioWithAnimationPlayer(Func<IEvteroEngine> getEngineFunc,
            Func<Processor> getProcessorFunc, Func<Task<bool>> isReplayAvailable, Action<bool> setShareAction,
            AdditionalBonusGameParams additionalParams, CancellationTokenSource cancellationTokenSourceFunc) : base(
            getEngineFunc, getProcessorFunc, isReplayAvailable, setShareAction, additionalParams,
            cancellationTokenSourceFunc)
        {
        }

        public void WithActionSource(BonusActionBuilderBaseWithAnimationPlayer actionBuilder)
        {
            ActionBuilderAnimationPlayer = actionBuilder;
        }

        public override Task OnStart()
        {
            // Built here and again in OnRestore, so a player exists whichever entry point runs;
            // the scenario is its logger.
            _animationPlayer = new AnimationPlayer(View.Scene.GetFramePulse(), threadCount: 5, logger: this);
            return base.OnStart();
        }

        public override Task OnRestore()
        {
            _animationPlayer = new AnimationPlayer(View.Scene.GetFramePulse(), threadCount: 5, logger: this);
            return base.OnRestore();
        }

        /// <summary>
        /// Implements IAnimationPlayerLogger: player messages are written at Debug level in the
        /// Machine category.
        /// </summary>
        public void Log(string logText)
        {
            Logger.Log(LogLevel.Debug, LogCategory.Machine, logText);
        }

        /// <summary>
        /// The start or restore animation runs after the start popup, and the finish animation runs
        /// before the end popup.
        /// </summary>
        protected override async Task DoBonusFlow()
        {
            await ProcessStartView();

            await ProcessStartPopup();
            await ProcessStartViewAnimationPlayer();

            await GameLoop();
            await ProcessEndViewAnimationPlayer();

            await ProcessEndPopup();
            await ProcessEndView();
        }

        /// <summary>
        /// One Selection over the view's items serves every round and is unsubscribed only after
        /// the loop ends.
        /// </summary>
        protected override async Task GameLoop()
        {
            var selection = new Selection(View.Items);

            do
            {
                var result = await selection.SelectionResult();

                // The click animation runs before SendRequest, so item feedback finishes before
                // the response arrives.
                await ProcessItemClickAnimationPlayer(result.SelectedIndex);

                await SendRequest(result);

                await ProcessResponseAnimationPlayer();
            } while (!BonusGameDto.BonusGameState.HasFlag(BonusGameState.Finish));

            selection.Unsubscribe();
        }

        /// <summary>
        /// The two flags are checked separately, so a state holding both Start and Restore plays
        /// the start animation and then the restore animation.
        /// </summary>
        protected async Task ProcessStartViewAnimationPlayer()
        {
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Start))
            {
                await _animationPlayer.PlayAndWaitForChannelFinished(ProcessStartViewAnimationChanel,
                    ActionBuilderAnimationPlayer.BuildStartAnimation(View, BonusGameDto, _animationPlayer),
                    CancellationTokenSource.Token);
            }

            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Restore))
            {
                await _animationPlayer.PlayAndWaitForChannelFinished(ProcessRestoreViewAnimationChanel,
                    ActionBuilderAnimationPlayer.BuildRestoreAnimation(View, BonusGameDto, _animationPlayer),
                    CancellationTokenSource.Token);
            }
        }

        /// <summary>
        /// Plays only when the current state includes Finish. After a normal loop exit that is
        /// always the case.
        /// </summary>
        protected async Task ProcessEndViewAnimationPlayer()
        {
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Finish))
            {
                await _animationPlayer.PlayAndWaitForChannelFinished(ProcessEndViewAnimationChanel,
                    ActionBuilderAnimationPlayer.BuildFinishAnimation(View, BonusGameDto, _animationPlayer),
                    CancellationTokenSource.Token);
            }
        }

        protected override void OnDispose()
        {
            _animationPlayer.Dispose();
            base.OnDispose();
        }

        /// <summary>
        /// Plays on every click, whatever the state, using the index the selection reported.
        /// </summary>
        protected async Task ProcessItemClickAnimationPlayer(int selectedIndex)
        {
            await _animationPlayer.PlayAndWaitForChannelFinished(ProcessItemClickAnimationChanel,
                ActionBuilderAnimationPlayer.BuildItemClickAnimation(View, selectedIndex, BonusGameDto,
                    _animationPlayer), CancellationTokenSource.Token);
        }

        /// <summary>
        /// With states built as in BonusDataBuilderBase.Convert, a finishing response carries Click
        /// | Finish, so the last response animation still plays before the loop exits.
        /// </summary>
        protected async Task ProcessResponseAnimationPlayer()
        {
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Click))
            {
                await _animationPlayer.PlayAndWaitForChannelFinished(ProcessResponseAnimationChanel,
                    ActionBuilderAnimationPlayer.BuildResponseAnimation(View, BonusGameDto, _animationPlayer),
                    CancellationTokenSource.Token);
            }
        }
    }
}
