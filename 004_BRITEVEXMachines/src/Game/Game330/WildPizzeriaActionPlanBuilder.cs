/*
 * Extends the regular wild action plan builder with sticky wild animations taken from the current
 * spin response. The anticipated stop plan first animates wild positions that the reels do not
 * already show as the general wild, then runs the base plan. Each win-line plan (regular,
 * auto-spin, free-spin, bonus and scatter) first stops the wild animation and then runs the base
 * plan. The wild info and the animation actions both come from components passed in, so the
 * builder holds no spin state of its own.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.Animations;
using Evtero.Actions;
using Evtero;

using XLog;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal class WildPizzeriaActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly WildPizzeriaWildAnimationBuilderComponent _wildAnimationBuilderComponent;
        private readonly WildPizzeriaWildIconInfoComponent _wildIconInfoComponent;
        private readonly int _generalWildId;
        public WildPizzeriaActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, WildPizzeriaWildAnimationBuilderComponent wildAnimationBuilderComponent, WildPizzeriaWildIconInfoComponent wildIconInfoComponent) 
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _wildAnimationBuilderComponent = wildAnimationBuilderComponent;
            _wildIconInfoComponent = wildIconInfoComponent;
            // The first entry of the wild icon list; cells already showing it are not animated.
            _generalWildId = WildIcons[0];
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildWildAnimation(viewReels), base.BuildStopAnticipatedSpinPlan(viewReels, config, spinConfig, sounds));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // The wild animation is stopped before the base line animation starts, and the other
            // line overrides below follow the same order.
            return new SequenceAction(BuildStopWildAnimation(), base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStopWildAnimation(), base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStopWildAnimation(), base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStopWildAnimation(), base.BuildBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStopWildAnimation(), base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
        }

        private AbstractIntervalAction BuildWildAnimation(List<List<int>> viewReels)
        {
            var wildInfo = _wildIconInfoComponent.GetWildIconInfo();
            if (wildInfo != null)
            {
                var doWildAnimationForReels = new List<int>();

                foreach (var wild in wildInfo.wildIds)
                {
                    // wildIds are flat cell indexes laid out row by row over the reels. With 5
                    // reels, index 12 gives reel 12 % 5 = 2 and row 12 / 5 = 2.
                    var reel = wild % viewReels.Count;
                    var row = wild / viewReels.Count;
                    // A cell already showing the general wild needs no animation, so only the
                    // other ids are collected.
                    if (viewReels[reel][row] != _generalWildId)
                    {
                        doWildAnimationForReels.Add(wild);
                    }
                }

                // When every id is already a general wild, or there is no wild info, an empty
                // action is returned so the sequence still runs the base plan.
                if (doWildAnimationForReels.Count > 0)
                {
                    return _wildAnimationBuilderComponent.BuildWildAnimation(doWildAnimationForReels.ToArray());
                }
            }
            return new EmptyAction();
        }

        private AbstractIntervalAction BuildStopWildAnimation()
        {
            // The stop step is added only when the current response carries wild info; otherwise
            // the line plan runs alone after an empty action.
            var wildInfo = _wildIconInfoComponent.GetWildIconInfo();
            if (wildInfo != null)
            {
                return _wildAnimationBuilderComponent.StopWildAnimation();
            }
            return new EmptyAction();
        }
    }
}
