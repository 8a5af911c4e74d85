/*
 * Builds the timed animation actions for a progressive meter panel: a bar that fills between two
 * values, an optional indicator blink with sound, and a random voice cue when the meter fills.
 * OnInitialize resolves the scene nodes once, and FillAnimationSets maps each named set to a
 * method that casts the view DTO to ProgressiveMeterDto and returns an interval action. The fill
 * animation drives the bar through ProgressBarInterpolator, which writes each interpolated value
 * straight to the bar's numeric. The recovery and reset sets snap the bar to a value in one step
 * with no animation.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveMeter;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ProgressiveMeter {
    public class ProgressiveMeterActionSource : FeatureActionSourceBase {
        /// <summary>
        /// Scene nodes found in OnInitialize; the set methods read them later, so initialization
        /// must run before any set is built.
        /// </summary>
        protected AbstractNode ProgressBarPanel;
        protected ControlNode ProgressBarSound;
        protected ProgressBarNode ProgressBar;
        protected ControlNode SoundAfterProgress;

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext) {
            ProgressBarPanel = featureInitializeContext.RootScene.BfSearch<AbstractNode>("progress_panel");
            ProgressBarSound = featureInitializeContext.SoundScene.BfSearch<ControlNode>("sound_progressive");
            ProgressBar = ProgressBarPanel.FindById<ProgressBarNode>("progress_bar");
            SoundAfterProgress = featureInitializeContext.RootScene.BfSearch<ControlNode>("sound_progressVo");
        }

        /// <summary>
        /// Each key names a set, and its function receives the view info and context and returns
        /// the action to play for that set.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets() {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> {
                {"Anim Set", AnimateProgressiveMeterFunc},
                {"Recovery Set", RestoreProgressiveCollectionFunc},
                {"Reset Set", ResetProgressiveCollectionFunc},
                {"End Set", FilledProgressiveFunc}
            };
        }

        protected virtual AbstractIntervalAction AnimateProgressiveMeterFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext) {
            ProgressiveMeterDto progressiveMeterDto = (ProgressiveMeterDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            return GetProgressPanelAnimationAction(ProgressBarPanel, ProgressBar, progressiveMeterDto.PreviousProgress, progressiveMeterDto.CurrentProgress, progressiveMeterDto.ProgressSize,
                                                   progressiveMeterDto.ProgressMoveDuration, progressiveMeterDto.PreviousProgressSize);
        }

        /// <summary>
        /// Runs the blink alongside a series: the bar_end node's anim state and the bar fill play
        /// together, then the bar is set to toProgress out of previousProgressSize, then the series
        /// waits for bar_end's hide state and returns it to default.
        /// </summary>
        protected virtual AbstractIntervalAction GetProgressPanelAnimationAction(AbstractNode progressBarPanel, ProgressBarNode progressBar, int fromProgress, int toProgress, int progressSize, float progressMoveDuration, int previousProgressSize) {
            ControlNode endOfBar = progressBarPanel.FindById<ControlNode>("bar_end");

            // The interpolator is built with previousProgressSize, so the fill is drawn against
            // the old meter size even when the size changed in this response.
            ProgressBarInterpolator interpolator = new ProgressBarInterpolator(progressBar, previousProgressSize);
            InterpolateIntervalAction<float> progressMoveAction = 
                new InterpolateIntervalAction<float>().WithParameters(progressMoveDuration, fromProgress, toProgress, interpolator.Interpolation);

            return new ParallelInterval(GetProgressBarBlinkAction(progressBarPanel),
                                        new SeriesAction(new ParallelInterval(new WaitStateAction("anim", () => endOfBar.StateMachine), progressMoveAction),
                                                         new FuncIntervalAction(() => ProgressBar.Numeric.SetValues(0, toProgress, previousProgressSize)),
                                                         new WaitStateAction("hide", () => endOfBar.StateMachine),
                                                         new ChangeStateAction("default", () => endOfBar.StateMachine)));
        }

        /// <summary>
        /// Without an indicator node the blink is an empty zero-length action, so panels lacking it
        /// still animate the bar; otherwise the indicator's anim state and the progressive sound
        /// play together, then the indicator returns to default.
        /// </summary>
        protected AbstractIntervalAction GetProgressBarBlinkAction(AbstractNode progressBarPanel) {
            ControlNode flyPlace = progressBarPanel.FindById<ControlNode>("indicator");
            if (flyPlace == null) {
                return new EmptyIntervalAction(0);
            }

            return new SeriesAction(
                new ParallelInterval(
                    new WaitStateAction("anim", () => flyPlace.StateMachine),
                    new PlaySoundViaStatesAction("play", "default", () => ProgressBarSound, false, false)),
                new ChangeStateAction("default", () => flyPlace.StateMachine)
                );
        }

        /// <summary>
        /// Recovery sets the bar directly to CurrentProgress out of ProgressSize with no fill or
        /// sound.
        /// </summary>
        protected virtual AbstractIntervalAction RestoreProgressiveCollectionFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext) {
            ProgressiveMeterDto currentViewDto = (ProgressiveMeterDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            return new FuncIntervalAction(() => ProgressBar.Numeric.SetValues(0, currentViewDto.CurrentProgress, currentViewDto.ProgressSize));
        }

        /// <summary>
        /// Reset reads FinalProgress rather than CurrentProgress and applies it against
        /// ProgressSize in one step.
        /// </summary>
        protected virtual AbstractIntervalAction ResetProgressiveCollectionFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext) {
            ProgressiveMeterDto currentViewDto = (ProgressiveMeterDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            int progressSize = currentViewDto.ProgressSize;
            int newProgress = currentViewDto.FinalProgress;
            return new FuncIntervalAction(() => ProgressBar.Numeric.SetValues(0, newProgress, progressSize));
        }

        /// <summary>
        /// When the voice node is missing nothing is added, so the set is whatever the empty series
        /// builder produces.
        /// </summary>
        protected virtual AbstractIntervalAction FilledProgressiveFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext) {
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            if (SoundAfterProgress != null) {
                // Next(0, 4) yields 0 to 3, choosing one of the states play0 to play3; the node is
                // first put back to default so the chosen state is entered anew, then a fixed
                // delay follows.
                int sound = new Random().Next(0, 4);

                actionBuilder.Add(new ChangeStateAction("default", () => SoundAfterProgress.StateMachine, false));
                actionBuilder.Add(new WaitStateAction(String.Format("play{0}", sound), () => SoundAfterProgress.StateMachine));
                actionBuilder.Add(new DelayAction(2800));
            }

            return actionBuilder.Build();
        }

    }

    /// <summary>
    /// Adapter whose Interpolation method is handed to InterpolateIntervalAction; each call both
    /// computes a value and pushes it to the bar, so the bar redraws on every animation step.
    /// </summary>
    internal class ProgressBarInterpolator {
        private readonly ProgressBarNode _progressBar;
        private readonly float _progressSize;

        public ProgressBarInterpolator(ProgressBarNode progressBar, float progressSize) {
            _progressBar = progressBar;
            _progressSize = progressSize;
        }

        /// <summary>
        /// Returns the value it drew, so the action and the bar agree; the bar's lower bound is
        /// always 0 and its upper bound the size given at construction.
        /// </summary>
        public float Interpolation(float fromProgress, float toProgress, float amount) {
            float paramAmount = MathHelper.LinearInterpolation(fromProgress, toProgress, amount);
            _progressBar.Numeric.SetValues(0, paramAmount, _progressSize);
            return paramAmount;
        }
    }
}
