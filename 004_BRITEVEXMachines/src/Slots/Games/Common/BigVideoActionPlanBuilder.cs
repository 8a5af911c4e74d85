/*
 * Wraps the regular wild line animations with a big video that plays over a detected super stack
 * of wild icons. Each of the four line-animation overrides asks the stack detector for a stack in
 * the visible reels and win lines. Without a valid stack it returns the base plan unchanged. With
 * one, it runs the super-stack plan first and the base plan after it, in one sequence. The scatter
 * and regular variants also stop the start-spin sound before the video; the free-spin and
 * auto-spin variants do not.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Info;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal class BigVideoActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Drives the big video; this one instance supplies the duration and receives Start and
        /// Stop for every super stack.
        /// </summary>
        private readonly IReelAnimationActivator _bigVideoActivator;
        private readonly SuperStackDetector _stackDetector;
        private readonly IIconModel _iconModel;

        public BigVideoActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator bigVideoActivator, SlotParams slotParams, IIconModel iconModel) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _bigVideoActivator = bigVideoActivator;
            _iconModel = iconModel;
            // The detector is built once and reused for every spin; it gets a 3 by 3 size, the
            // grid's column and row counts from the slot parameters, and the wild icon list.
            _stackDetector = new SuperStackDetector(new Size(3, 3), new Size(slotParams.SlotColumns, slotParams.SlotRows), slotParams.WildIcons);
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            var stack = _stackDetector.GetSuperStack(viewReels, winLines);
            // An invalid description means no super stack was found, and the result is exactly the
            // base plan.
            if (!stack.IsValid)
            {
                return base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
            }

            // Order matters: the start-spin sound stops first, then the whole super-stack start
            // and stop phases run, and only then do the ordinary win lines animate.
            return new SequenceAction(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()), GetSuperStackAction(stack), base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var stack = _stackDetector.GetSuperStack(viewReels, winLines);
            if (!stack.IsValid)
            {
                return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceAction(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()), GetSuperStackAction(stack), base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var stack = _stackDetector.GetSuperStack(viewReels, winLines);
            if (!stack.IsValid)
            {
                return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            // Unlike the regular and scatter paths, this path stops no start-spin sound; the
            // auto-spin path below behaves the same way.
            return new SequenceAction(GetSuperStackAction(stack), base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var stack = _stackDetector.GetSuperStack(viewReels, winLines);
            if (!stack.IsValid)
            {
                return base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceAction(GetSuperStackAction(stack), base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        /// <summary>
        /// Builds a two-phase plan. The start phase runs three things in parallel: an empty action
        /// as long as the video, the repeated animation on each additional icon, and the stack
        /// icon's sound. The video itself starts from that phase's Beginning event. The stop phase
        /// then stops the video, the additional icon animations and the sound.
        /// </summary>
        private AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
        {
            var startActions = new List<AbstractIntervalAction>();
            var iconId = superStack.IconId;
            // One parameters object, built from the stack's column X, its width in reels and its
            // icon id, is shared by the duration query, Start and Stop, so all three address the
            // same video.
            var parameters = new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width, iconId, 0);
            var time = _bigVideoActivator.AnimationDuration(parameters);
            // The empty action only carries the video's duration into the start phase.
            startActions.Add(new EmptyAction().WithDuration(time));

            var stopActions = new List<AbstractIntervalAction>();
            stopActions.Add(new FuncAction(() => _bigVideoActivator.Stop(parameters), true));

            foreach (var extraIcon in superStack.AdditionalIcons)
            {
                startActions.Add(ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, extraIcon.ReelId, extraIcon.RowId, "repeated"));
                stopActions.Add(ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, extraIcon.ReelId, extraIcon.RowId, "repeated"));
            }

            startActions.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));
            stopActions.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(_iconModel.GetIconSound(superStack.IconId)));

            var startAction = new ParallelAction(startActions);
            // Hooking Beginning starts the video when the start phase begins running, not when the
            // plan is built.
            startAction.Beginning += () => _bigVideoActivator.Start(parameters);

            var stopAction = new ParallelAction(stopActions);
            return new SequenceAction(startAction, stopAction);
        }
    }
}
