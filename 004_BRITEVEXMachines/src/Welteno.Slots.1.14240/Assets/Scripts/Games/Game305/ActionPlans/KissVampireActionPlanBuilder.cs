/*
 * Adds a super stack effect to the regular-wild action plans. Each line animation builder asks a
 * SuperStackDetector, built with a 3 by 3 size, the slot's column and row counts and the wild
 * icons, for a super stack in the visible reels. When one is found, its big video, extra icon
 * animations and icon sound play before the base line animations. Free and auto spins also pause
 * the free spin background sound around that. Scatter wins are split into numbered lines and a
 * LineIndex 0 line whose icons are highlighted one by one.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelActivatorParameters = ReelsEngine.ReelActivatorParameters;
using Sounds = ReelsEngine.BaseGame.ActionPlans.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game305
{
    class KissVampireActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly IReelAnimationActivator _bigVideoActivator;
        private readonly IIconModel _iconModel;
        private readonly SuperStackDetector _stackDetector;
        private readonly BaseSoundSceneObject _bgSound;

        public KissVampireActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator bigVideoActivator, SlotParams slotParams, IIconModel iconModel, Evtero.Scene.SceneObject rootScene) 
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _bigVideoActivator = bigVideoActivator;
            _iconModel = iconModel;

            // The free spin background sound is the first component of the reels_free_spin scene
            // object, which must be a BaseSoundSceneObject or the cast throws.
            _bgSound = (BaseSoundSceneObject)rootScene.FindById<SceneObject>((FastString)"reels_free_spin").Components.All[0];

            _stackDetector = new SuperStackDetector(new Size(3,3), new Size(slotParams.SlotColumns, slotParams.SlotRows), slotParams.WildIcons);

        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(viewReels, winLines);

            if (!superStack.IsValid)
            {
                return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
            }
            
            // With a super stack, the start-spin sound is stopped and the super stack effect plays
            // out in full before the regular line animations start.
            return new SequenceAction(Sounds.Stop(sounds.GetStartSpinSound()), GetSuperStackAction(superStack), base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(viewReels, winLines);

            if (!superStack.IsValid)
            {
                return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            // The background sound is paused for the super stack and line animations, then resumed
            // with Play once both complete.
            return new SequenceAction(ReelsEngine.BaseGame.ActionPlans.Sounds.Pause(_bgSound), 
                GetSuperStackAction(superStack), 
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds),
                new FuncAction(() =>
                {
                    _bgSound.Play();
                })
            );
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Auto spins share the free spin plan, so they also pause and resume the free spin
            // background sound.
            return BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(viewReels, winLines);

            AnimationLinesData animationData = new AnimationLinesData();

            AnimationLinesDataItem regularStarBurstItem = new AnimationLinesDataItem();

            foreach (var line in winLines.Where(p=>p.LineIndex!=0))
            {
                regularStarBurstItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

            // With no numbered lines, the start-spin sound is stopped further down.
            bool startSpin = regularStarBurstItem.LinesBatch.Count == 0;

            animationData.Add(regularStarBurstItem);

            AnimationLinesDataItem macStarBurstItem = new AnimationLinesDataItem();

            var macStarBurstLine = winLines.FirstOrDefault(p => p.LineIndex == 0);

            // The LineIndex 0 line is optional; without it, or without icon indexes, its batch
            // stays empty but is still added.
            if (macStarBurstLine != null && macStarBurstLine.IconsIndexes != null)
            {
                foreach (var iconIndex in macStarBurstLine.IconsIndexes)
                {
                    macStarBurstItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));

                    // Icon indexes run row by row across the reels, so with 5 reels index 12 is
                    // reel 2, row 2.
                    var reelIndex = iconIndex % reelCount;
                    var rowIndex = iconIndex / reelCount;

                    var iconId = viewReels[reelIndex][rowIndex];

                    macStarBurstItem.IconsBatch.Add(new IconIndex(reelIndex, rowIndex, iconId, true));
                }
            }

            animationData.Add(macStarBurstItem);

            var parallelActions = new List<AbstractIntervalAction>();
            
            // The super stack effect, the sound stop and the line animations are collected here
            // but run one after another, because the list is wrapped in a SequenceAction.
            if(superStack.IsValid)
                parallelActions.Add(GetSuperStackAction(superStack));

            if (startSpin)
            {
                parallelActions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
            }
            
            parallelActions.Add(new ParallelAction(ReelsEngine.BaseGame.ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                                                                       BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Sounds.StartLineSound(engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, false)));

            return new SequenceAction(parallelActions);
        }

        /// <summary>
        /// Builds start, hold and end phases. The start phase launches the big video for the stack,
        /// the repeated animation on each additional icon and the stack icon's sound. The hold
        /// phase is a delay lasting the video's animation duration, and the end phase stops all of
        /// them. Activator parameters pack the stack size as Width * 10 + Height, so a 3 by 3 stack
        /// passes 33.
        /// </summary>
        private AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
        {
            var start = new List<AbstractIntervalAction>()
            {
                new FuncAction(() =>
                {
                    _bigVideoActivator.Start(new ReelActivatorParameters(superStack.Position.X, superStack.Position.Y, superStack.IconId, superStack.Size.Width * 10 + superStack.Size.Height));
                }),
            };
            var end = new List<AbstractIntervalAction>()
            {
                new FuncAction(() =>
                {
                    _bigVideoActivator.Stop(new ReelActivatorParameters(superStack.Position.X, superStack.Position.Y, superStack.IconId, superStack.Size.Width*10 + superStack.Size.Height));
                }),
            };

            foreach (var iconInfo in superStack.AdditionalIcons)
            {
                start.Add(ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, iconInfo.ReelId, iconInfo.RowId, (FastString)"repeated"));
                end.Add(ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, iconInfo.ReelId, iconInfo.RowId, (FastString)"repeated"));
            }

            start.Add(Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));
            end.Add(Sounds.Stop(_iconModel.GetIconSound(superStack.IconId)));

            var parallel = new ParallelAction(start);
            parallel.Beginning += () =>
            {
                _bigVideoActivator.Start(new ReelActivatorParameters(superStack.Position.X, superStack.Position.Y, superStack.IconId, superStack.Size.Width * 10 + superStack.Size.Height));
            };

            var endParallel = new ParallelAction(end);

            return new SequenceAction(parallel,
                ReelsEngine.BaseGame.ActionPlans.Delay(_bigVideoActivator.AnimationDuration(new ReelActivatorParameters(superStack.Position.X, superStack.Position.Y, superStack.IconId, superStack.Size.Width * 10 + superStack.Size.Height))),
                endParallel);
        }
    }
}
