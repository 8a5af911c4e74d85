/*
 * Builds the animation sequences for the gift icon on reel index 2, one builder per gift kind, for
 * the reel engine to play after a spin. Each public builder finds its symbol id on reel 2 of the
 * visible grid and returns an EmptyAction when the current response is the start-game response.
 * The builders play star and laugh clips on that reel position, lower the free-spin background
 * sound, and block the bottom panel and cheat area while a sequence runs. Symbol 15 requests a
 * scatter minigame, and symbol 17 hands feathers to the progress panel. Symbol 16 flies a moon
 * onto each eligible icon and turns it into 27, then 13. OnInitialize must run before any builder,
 * because the builders read the fields it caches.
 */
namespace BRITEVEX.Machines.Slots.Games.Game336
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Evtero;

    using ReelsEngine.BaseGame;

    using Core.Controllers.Infra.Events;

    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;

    using MinigameEngine.Infrastructure.Executor.CustomAction;

    using Evtero.Actions;
    using Evtero.Scene;
    using Evtero.Ext;

    using ReelsEngine;

    /// <summary>
    /// Wizard gift icon animations: bonus, freespins, scatter win, feathers for Owl level up and surprise wilds
    /// </summary>
    internal class WizardOfLuckGiftIconComponent : SlotComponentBase
    {
        #region Constants

        /// <summary>
        /// Action names below are keys both for StartAnimationOnIcon and for the
        /// _wizardIcon.Actions lookup that sizes each delay.
        /// </summary>
        private const string StaticActionName = "static";

        private const string StarActionName = "star";

        private const string LaughActionName = "laugh";

        private const string LaughRepeatActionName = "laugh_repeat";

        /// <summary>
        /// Posted as a state machine event to return win-type labels, the flying text and the moon
        /// to their resting state after they play.
        /// </summary>
        private const string DefaultStateName = "default";

        /// <summary>
        /// Serves as the id of the win text objects and also as the win-type child id passed to
        /// BuildStarAndLaughWizardAction.
        /// </summary>
        private const string ScatterWinName = "scatter";

        /// <summary>
        /// Delays wait 99% of a clip, so the next step starts just before it ends: a 2.0 s clip
        /// gives a 1.98 s delay.
        /// </summary>
        private const float DurationCorrection = 0.99F;

        #endregion

        #region Fields

        /// <summary>
        /// Sends the scatter minigame request with argument 0 inside the pay-scatter sequence.
        /// </summary>
        private readonly ScatterMinigameRequestorComponent _requestor;

        /// <summary>
        /// Supplies the total win object whose position is the flying text's destination.
        /// </summary>
        private readonly WizardOfLuckBottomPanelComponent _bottomPanelComponent;

        /// <summary>
        /// Written by the async request step and read by the steps that follow it. It is cleared in
        /// the final step, and null means no win is shown.
        /// </summary>
        private SpinMiniGameWinResponse _response;

        /// <summary>
        /// Carries the enable and disable signals for the bottom panel and the cheat area.
        /// </summary>
        private readonly MachinesEventAggregator _aggregator;

        /// <summary>
        /// Builds the feather and owl animations. It receives a back-reference to this component in
        /// the constructor.
        /// </summary>
        private readonly WizardOfLuckProgressPanelComponent _progressPanelComponent;

        /// <summary>
        /// Looked up once and then reused. PlaceFlyingText moves it into its own popup container.
        /// </summary>
        private SceneObject _flyResult;

        /// <summary>
        /// A single moon object is reused for every wild conversion, so the conversions run one
        /// after another rather than at the same time.
        /// </summary>
        private SceneObject _flyMoon;

        /// <summary>
        /// Duration of the unnamed (empty-key) action of icon 27. It serves as the wait while a
        /// converted icon plays that animation.
        /// </summary>
        private float _wildAppearDuration;

        /// <summary>
        /// Offset of the animation holder. It is added to the reel positions from GetIconPosition
        /// to reach the holder's coordinates.
        /// </summary>
        private Vector2D _animHolderPosition;
        /// <summary>
        /// Half the symbol size plus the holder offset, which places the moon at an icon's centre.
        /// For example, a 200x180 symbol gives (100,90) plus the holder position.
        /// </summary>
        private Vector2D _offsetToIconCenter;

        /// <summary>
        /// Added to the start position of the flying win text.
        /// </summary>
        private Vector2D _wizardOffset;

        /// <summary>
        /// Instance of icon (2,0). BuildWizardActionWithDelay sizes every delay from this
        /// instance's clips, even when another gift icon variant is playing.
        /// </summary>
        private SceneObject _wizardIcon;
        /// <summary>
        /// Background sound object that receives "low_sound" when a gift sequence starts during
        /// free spins.
        /// </summary>
        private SceneObject _bgSound;
        #endregion
        #region Properties

        /// <summary>
        /// Reset to false each time BuildSurpriseWildsWizardAction gets past its start-response
        /// check.
        /// </summary>
        public bool SkipWizardAnimation
        {
            get;
            set;
        }

        #endregion

        #region Constructors and Destructors

        public WizardOfLuckGiftIconComponent(ScatterMinigameRequestorComponent requestor,
            WizardOfLuckBottomPanelComponent bottomPanelComponent,
            MachinesEventAggregator aggregator,
            WizardOfLuckProgressPanelComponent progressPanelComponent)
        {
            _requestor = requestor;
            _bottomPanelComponent = bottomPanelComponent;
            _aggregator = aggregator;
            _progressPanelComponent = progressPanelComponent;

            // Registers this component on the progress panel so the panel can reach back to it.
            _progressPanelComponent.GiftIconComponent = this;
        }

        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            // Caches scene lookups and icon data that the builders later use without checking them
            // again.
            _bgSound = RootScene.BFSearch<SceneObject>("reels_free_spin");
            _wizardOffset = ((WizardOfLuckIconModel)GameEnvironment.IconModel).WizardOffset;
            // Reads the duration of the empty-key action of icon (0,27), the clip used when an
            // icon turns into 27.
            _wildAppearDuration = GameEnvironment.IconModel.Icon(0, 27).Actions[string.Empty].Duration;

            _animHolderPosition = RootScene.FindById<SceneObject>("anim_icons_holder").Model.Position;
            // Example: with a symbol size of (200,180) and the holder at (50,40), the offset is
            // (150,130).
            _offsetToIconCenter = GameEnvironment.ReelConfig.SymbolSize * 0.5F + _animHolderPosition;

            _flyMoon = RootScene.FindById<SceneObject>("moon_fly");

            _wizardIcon = GameEnvironment.IconModel.Icon(2, 0);
            _wizardIcon.FindByType<SceneObject>().RemoveDuplicatedDecoders();

            // First placement of the flying text, so it exists in its popup container before any
            // scatter win plays.
            PlaceFlyingText();
        }

        protected override void OnStart()
        {
            // Subscriptions here are removed in OnStop with the same handlers, so start and stop
            // cycles do not pile up duplicate handlers.
            StateMachine.Bonus.Exited += BonusOnExited;
            StateMachine.BeginFreeSpins.Entered += BeginFreeSpinsOnEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Bonus.Exited -= BonusOnExited;
            StateMachine.BeginFreeSpins.Entered -= BeginFreeSpinsOnEntered;
        }

        private void BonusOnExited()
        {
            // Re-enables the controls when the bonus ends. It then places the flying text again so
            // its draw order is recomputed against the bottom panel's current objects.
            UnBlockControls();
            PlaceFlyingText();
        }

        private void BeginFreeSpinsOnEntered()
        {
            // Entering free spins re-enables controls that a gift sequence may have disabled.
            UnBlockControls();
        }

        private void PlaceFlyingText()
        {
            // The lookup happens only on the first call. Later calls move the same cached object.
            _flyResult = _flyResult ?? RootScene.FindById<SceneObject>("result_fly");
            _flyResult.SceneParent.RemoveChild(_flyResult);

            // Wraps the text in a fresh alpha-blended container on the popups scene, so it can fly
            // across the bottom panel.
            var container = new SceneObject(RootScene.Game);
            container.AddChild(_flyResult);
            container.BlendState = container.RenderSupport.BlendStatesManager.AlphaBlend;

            Scenes.PopupsScene.AddChild(container);

            // Draw order is one above the highest order in the bottom panel. For example, a
            // maximum of 40 gives 41, which draws the text over the panel.
            container.DrawOrder = Scenes.BottomPanelScene.FindByType<SceneObject>().Select(o => o.DrawOrder).Max() + 1;
        }

        public AbstractIntervalAction BuildBonusWizardAction(List<List<int>> viewReels)
        {
            // A current response equal to the start-game response means there is no spin result to
            // animate.
            if (StateMachine.MakeRequest.CurrentResponse == StartGameResponse)
            {
                return new EmptyAction();
            }
            
            // Lowers the free-spin sound, plays icon sound 0, then runs the star-and-laugh clips
            // with the "bonus" label on the reel 2 row that holds symbol 0.
            return new SeriesAction(
                BuildStartFreespinSoundAction(),
                new FuncAction(() => GameEnvironment.IconModel.GetIconSound(0).Play()),
                BuildStarAndLaughWizardAction(viewReels[2].IndexOf(0),
                                              "bonus",
                                              GameEnvironment.IconModel.Icon(2, 0)));
        }

        public AbstractIntervalAction BuildScatterWizardAction(List<List<int>> viewReels)
        {
            if (StateMachine.MakeRequest.CurrentResponse == StartGameResponse)
            {
                return new EmptyAction();
            }

            // Symbol 1 on reel 2 selects the free-spins animation. Otherwise the pay-scatter
            // sequence runs, which looks for symbol 15.
            int wizardLine = viewReels[2].IndexOf(1);
            if (wizardLine >= 0)
            {
                return
                    new SeriesAction(
                        BuildStartFreespinSoundAction(),
                        new FuncAction(() => GameEnvironment.IconModel.GetIconSound(1).Play()),
                        BuildStarAndLaughWizardAction(
                            viewReels[2].IndexOf(1),
                            "freespins", 
                            GameEnvironment.IconModel.Icon(2, 1)));
            }

            return new SeriesAction(BuildPayScatterWizardAction(viewReels));
        }

        private AbstractIntervalAction BuildWizardActionWithDelay(int line, string action)
        {
            // Starts the named clip on reel 2 at the given row and waits DurationCorrection times
            // that clip's length as measured on _wizardIcon.
            return new SeriesAction(
                ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, 2, line, action),
                                    ReelsEngine.BaseGame.ActionPlans.Delay(_wizardIcon.Actions[action].Duration * DurationCorrection));
        }

        private AbstractIntervalAction BuildStarAndLaughWizardAction(int wizardLine, string winTypeName, SceneObject wizardIcon)
        {
            // The label is found under the first component of the given icon. It is shown while
            // the laugh plays and reset afterwards.
            var winType = wizardIcon.Components.All[0].FindById<SceneObject>(winTypeName);
            // Timeline: the star clip and its delay, then the laugh clip in parallel with the
            // label's "show", then the label returns to its default state.
            return new SeriesAction(
                BuildWizardActionWithDelay(wizardLine, StarActionName),
                new ParallelAction(
                    BuildWizardActionWithDelay(wizardLine, LaughActionName),
                    new FuncAction(() => winType.PostStateMachineEvent("show"))), 
                new FuncAction(() => winType.PostStateMachineEvent(DefaultStateName)));
        }

        private void BlockControls()
        {
            // Used by the pay-scatter and surprise-wilds sequences. Those sequences undo it in
            // their final steps, and bonus exit and free-spins entry undo it as well.
            _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            _aggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void UnBlockControls()
        {
            _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Sequence: lower the sound, block controls and send the request, wait for the reply, set
        /// the win text, play the clips, fly the text to the total win, raise the win events, then
        /// unblock and resume.
        /// </summary>
        private AbstractIntervalAction BuildPayScatterWizardAction(List<List<int>> viewReels)
        {
            if (StateMachine.MakeRequest.CurrentResponse == StartGameResponse)
            {
                return new EmptyAction();
            }

            // Steps are collected in order and wrapped in one SeriesAction at the end.
            var actions = new List<AbstractIntervalAction>();

            int wizardLine = viewReels[2].IndexOf(15);
            SceneObject wizardIcon = GameEnvironment.IconModel.Icon(2, 15);

            // Holds the series at this point until the request step stores its reply and sets
            // Skip.
            var waitAction = new WaitAction();
            actions.Add(BuildStartFreespinSoundAction());
            actions.Add(new FuncAction(
                    async () =>
                             {
                                 BlockControls();
                                 // The reply is stored in _response, where the later steps read
                                 // it.
                                 _response = await _requestor.DoRequest(0);
                                 waitAction.Skip = true;
                             }));
            actions.Add(waitAction);
            actions.Add(new FuncAction(
                    () =>
                    {
                        // With no reply or no PossibleWins the text is left unchanged, and the
                        // next LazyAction turns into an EmptyAction.
                        if (_response != null && _response.PossibleWins != null)
                        {
                            GameEnvironment.IconModel.GetIconSound(15).Play();
                            // Only the first possible win is shown, formatted with thousands
                            // separators and its fractional part.
                            string winText = _response.PossibleWins[0].ToCommaSeparatedStringWithFractional();
                            wizardIcon.FindById<TextSceneObject>(ScatterWinName).Text = winText;
                            _flyResult.FindById<TextSceneObject>(ScatterWinName).Text = winText;

                            // Starts the text at the reel 2 icon position plus the holder offset,
                            // plus the position of the win text's parent inside the icon, plus
                            // _wizardOffset.
                            _flyResult.Model.Position = WizardOfLuckUtils.GetIconPosition(GameEnvironment.ReelEngine, 2, wizardLine)
                                                        + _animHolderPosition
                                                        + wizardIcon.FindAllById<TextSceneObject>(ScatterWinName).First().SceneParent.Model.Position
                                                        + _wizardOffset;
                        }
                    }));
            // Built only when reached, so it sees the _response stored by the request step and the
            // total win position at that moment.
            actions.Add(new LazyAction(
                    () =>
                    {
                        if (_response == null || _response.PossibleWins == null)
                        {
                            return new EmptyAction();
                        }

                        return
                            new SeriesAction(
                                BuildWizardActionWithDelay(wizardLine, LaughActionName),
                                BuildStarAndLaughWizardAction(wizardLine, ScatterWinName, wizardIcon),
                                new FuncAction(() => _flyResult.PostStateMachineEvent("fly")),
                                new MoveToPosition(_flyResult, CalculateTargetPosition(_flyResult)).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(_flyResult.FindStateDuration("fly")),
                                new FuncAction(
                                    () =>
                                        {
                                            // Raises a win amount event and a
                                            // scatter-minigame-ended event, both with the first
                                            // possible win and the reply's win type.
                                            double possibleWin = _response.PossibleWins[0];
                                            _flyResult.PostStateMachineEvent(DefaultStateName);
                                            Parent.DispatchDivingEvent(new WinAmountEvent(possibleWin));
                                            Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(possibleWin, _response.WinType));
                                        }));
                    }));
            // Runs whether or not a reply arrived. It clears the reply, unblocks controls, clears
            // IsScatter on the current response and resumes the state machine.
            actions.Add(new FuncAction(
                    () =>
                        {
                            _response = null;
                            UnBlockControls();
                            // Clears the scatter flag on the current response before the state
                            // machine is resumed.
                            StateMachine.MakeRequest.CurrentResponse.IsScatter = false;
                            StateMachine.Resume();
                        }));

            return new SeriesAction(actions);
        }

        public AbstractIntervalAction BuildFeathersWizardAction(List<List<int>> viewReels)
        {
            if (StateMachine.MakeRequest.CurrentResponse == StartGameResponse)
            {
                return new EmptyAction();
            }

            var actions = new List<AbstractIntervalAction>();
            // Symbol 17 on reel 2 starts the feathers sequence. If it is absent, only an
            // EmptyAction is returned.
            int wizardLine = viewReels[2].IndexOf(17);

            if (wizardLine > -1)
            {
                // Feathers start at the icon's horizontal centre, three quarters of the way down.
                // For a 200x180 symbol that is (100,135) from the icon's corner.
                Vector2D fromPosition = WizardOfLuckUtils.GetIconPosition(GameEnvironment.ReelEngine, 2, wizardLine)
                                        + _animHolderPosition
                                        + new Vector2D(GameEnvironment.ReelConfig.SymbolSize.X * 0.5F,
                                                       GameEnvironment.ReelConfig.SymbolSize.Y * 0.75F);
                // Counts every symbol 12 across all visible reels, to be passed to the feather
                // animation.
                int ownlCountOnReels = viewReels.Sum(reel => reel.Count(icon => icon == 12));
                // Gifted feathers are derived from both the current response and the previous one.
                int giftedFeathers = WizardOfLuckUtils.GetGiftedFeathers(StateMachine.MakeRequest.CurrentResponse,
                                                                      StateMachine.MakeRequest.PreviousResponse);
                // Progress is read from the previous response's first progressive state, the value
                // before this gift.
                int currentProgress = StateMachine.MakeRequest.PreviousResponse.ProgressiveStates[0].currentProgress;

                // Order: sound and star clip, static pose while the feathers fly, then
                // laugh_repeat while the owl animation plays, and each loop is stopped after its
                // panel animation.
                var toOwl =
                    new List<AbstractIntervalAction>
                        {
                            new FuncAction(()=> GameEnvironment.IconModel.GetIconSound(17).Play()),
                            BuildWizardActionWithDelay(wizardLine, StarActionName),
                            ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(GameEnvironment.ReelEngine,
                                                                                       2,
                                                                                       wizardLine,
                                                                                       StaticActionName),
                            _progressPanelComponent.BuildGiftFeathersAnimation(
                                                        giftedFeathers,
                                                        ownlCountOnReels,
                                                        fromPosition),
                            ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(GameEnvironment.ReelEngine,
                                                                                      2,
                                                                                      wizardLine,
                                                                                      StaticActionName),
                            ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(GameEnvironment.ReelEngine,
                                                                                       2,
                                                                                       wizardLine,
                                                                                       LaughRepeatActionName),
                            _progressPanelComponent.BuildGiftOwlAnimation(currentProgress,
                                giftedFeathers,
                                StateMachine.MakeRequest.CurrentResponse),
                            ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(GameEnvironment.ReelEngine,
                                                                                      2,
                                                                                      wizardLine,
                                                                                      LaughRepeatActionName)
                        };

                actions.Add(BuildStartFreespinSoundAction());
                actions.Add(new SeriesAction(toOwl));
            }

            // Returning an empty series keeps the caller's result non-empty when no gift is on
            // reel 2.
            if (actions.Count == 0)
            {
                actions.Add(new EmptyAction());
            }

            return new SeriesAction(actions);
        }

        public AbstractIntervalAction BuildSurpriseWildsWizardAction(List<List<int>> viewReels)
        {
            if (StateMachine.MakeRequest.CurrentResponse == StartGameResponse)
            {
                return new EmptyAction();
            }
            SkipWizardAnimation = false;
            // Symbol 16 on reel 2 triggers this sequence.
            const int GiftIndex = 16;

            var actions = new List<AbstractIntervalAction>();
            int wizardLine = viewReels[2].IndexOf(GiftIndex);

            if (wizardLine > -1)
            {
                actions.Add(BuildStartFreespinSoundAction());
                actions.Add(new FuncAction(
                                () =>
                                    {
                                        GameEnvironment.IconModel.GetIconSound(GiftIndex).Play();
                                        // Controls stay blocked until the wizard itself has become
                                        // a wild, in the last step.
                                        BlockControls();
                                    }));
                actions.Add(BuildWizardActionWithDelay(wizardLine, StarActionName));
                // Built only after the star clip finishes. It scans the grid row by row, left to
                // right, and adds one conversion for each icon listed in IconsToBecomeWild.
                actions.Add(new LazyAction(
                                () =>
                                    {
                                        var giftSubActions = new List<AbstractIntervalAction>();
                                        for (int i = 0; i < GameEnvironment.ReelConfig.LineCount; i++)
                                        {
                                            int index = i;

                                            // Collects row i across all reels, so icons is indexed
                                            // by reel.
                                            var icons = viewReels.Select(r => r[index]).ToList();

                                            for (int reel = 0; reel < GameEnvironment.ReelConfig.ReelCount; reel++)
                                            {
                                                var icon = icons[reel];

                                                if (WizardOfLuckConstants.IconsToBecomeWild.Contains(icon))
                                                {
                                                    // Copies are needed because the deferred lambdas
                                                    // would otherwise all see the final loop values,
                                                    // ReelCount and LineCount.
                                                    int reelInd = reel;
                                                    int lineInd = i;

                                                    // Each conversion keeps the wizard laughing while
                                                    // the moon flies from the wizard's centre to the
                                                    // target's centre and changes it to 27. After the
                                                    // wild clip plays, the target becomes 13.
                                                    giftSubActions.Add(
                                                                    new ParallelAction(
                                                                        ReelsEngine.BaseGame.ActionPlans.Line.
                                                                                    StartAnimationOnIcon(
                                                                                        GameEnvironment.ReelEngine,
                                                                                        2,
                                                                                        wizardLine,
                                                                                        LaughRepeatActionName),
                                                                        new SeriesAction(
                                                                                        new FuncAction(()=>
                                                                                                           {
                                                                                                               // The moon is moved back to the wizard before every
                                                                                                               // flight, because the previous flight left it on its
                                                                                                               // last target.
                                                                                                               _flyMoon.Model.Position = WizardOfLuckUtils.GetIconPosition(GameEnvironment.ReelEngine, 2, wizardLine) + _offsetToIconCenter;
                                                                                                               GameEnvironment.IconModel.GetIconSound(27).Play();
                                                                                                               _flyMoon.PostStateMachineEvent("fly");
                                                                                                           }),
                                                                                        new MoveToPosition(_flyMoon,
                                                                                                          WizardOfLuckUtils.GetIconPosition(GameEnvironment.ReelEngine, reelInd, lineInd) + _offsetToIconCenter).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(_flyMoon.FindStateDuration("fly")),
                                                                                        new FuncAction(()=>
                                                                                        {
                                                                                            // The target becomes icon 27 when the moon lands,
                                                                                            // and the moon returns to its default state.
                                                                                            WizardOfLuckUtils.ForceUpdate(GameEnvironment.ReelEngine, reelInd, lineInd, 27);
                                                                                            _flyMoon.PostStateMachineEvent(DefaultStateName);
                                                                                        }),
                                                                                        ReelsEngine.BaseGame.ActionPlans.Line.
                                                                                                    StartAnimationOnIcon(
                                                                                                        GameEnvironment.ReelEngine,
                                                                                                        reelInd,
                                                                                                        lineInd,
                                                                                                        string.Empty),
                                                                                        ReelsEngine.BaseGame.ActionPlans.Delay(_wildAppearDuration),
                                                                                        new FuncAction(()=>
                                                                                        {
                                                                                            GameEnvironment.IconModel.GetIconSound(27).Stop();
                                                                                            // After the wild clip, the sound stops and the
                                                                                            // position settles on icon 13.
                                                                                            WizardOfLuckUtils.ForceUpdate(GameEnvironment.ReelEngine,
                                                                                                reelInd, lineInd, 13);
                                                                                        })
                                                                                        )));
                                                }
                                            }
                                        }

                                        // With no eligible icons the wizard still disappears and
                                        // turns into a wild.
                                        if (giftSubActions.Count > 0)
                                        {
                                            return new SeriesAction(giftSubActions);
                                        }

                                        return new EmptyAction();
                                    }));
                actions.Add(
                    ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(
                        GameEnvironment.ReelEngine,
                        2,
                        wizardLine,
                        LaughRepeatActionName));
                // The wizard plays "disappear" and is then converted in place, through 27 to 13,
                // just like the targets.
                actions.Add(BuildWizardActionWithDelay(wizardLine, "disappear"));
                actions.Add(new FuncAction(
                    () =>
                        {
                            WizardOfLuckUtils.ForceUpdate(GameEnvironment.ReelEngine, 2, wizardLine, 27);
                            GameEnvironment.IconModel.GetIconSound(27).Play();
                        }));
                actions.Add(
                    ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(
                        GameEnvironment.ReelEngine,
                        2,
                        wizardLine,
                        string.Empty));
                actions.Add(
                    ReelsEngine.BaseGame.ActionPlans.Delay(
                        _wildAppearDuration));
                actions.Add(new FuncAction(
                            () =>
                            {
                                GameEnvironment.IconModel.GetIconSound(27).Stop();
                                WizardOfLuckUtils.ForceUpdate(GameEnvironment.ReelEngine, 2, wizardLine, 13);
                                // Controls are re-enabled only after the wizard's own conversion
                                // has finished.
                                UnBlockControls();
                            }));
            }

            if (actions.Count == 0)
            {
                actions.Add(new EmptyAction());
            }

            return new SeriesAction(actions);
        }

        private Vector2D CalculateTargetPosition(SceneObject obj)
        {
            SceneObject totalWinScene = _bottomPanelComponent.GetTotalWinObject();
            // Aims at 80% of the width and half the height of the total win object. For example,
            // world position (500,900) with size 300x60 gives (740,930).
            var netTarget = totalWinScene.Model.WorldPosition
                            + new Vector2D(totalWinScene.Model.Size.Width * 0.8F, totalWinScene.Model.Size.Height * 0.5F);

            // Converted into the local space of the object's parent, the space in which the
            // object's Model.Position is set.
            return obj.SceneParent.TransformWorldToLocal(netTarget);
        }

        private AbstractIntervalAction BuildStartFreespinSoundAction()
        {
            // Outside free spins the sound step does nothing.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return new FuncAction(() => _bgSound.PostStateMachineEvent("low_sound"));
            }
            return new EmptyAction();
        }
        #endregion
    }
}
