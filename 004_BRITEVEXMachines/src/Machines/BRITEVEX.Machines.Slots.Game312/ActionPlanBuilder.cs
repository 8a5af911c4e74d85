/*
 * Adapts the regular-wild plan builder so this game's spins start and stop through
 * GiantWolfActionPlans, which move grouped super-symbol reels together. Starting a spin stops
 * anticipator animations, clears lines, loops the start sound and then accelerates the reels.
 * Stopping uses the regular stop plan when anticipation is off and the inherited anticipated plan
 * otherwise. Win-line icon indexes are put in reel order before the base class builds
 * excluded-line data.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using System.Collections.Generic;
using System.Linq;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public GiantWolfActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // The steps run in sequence, so the start sound begins only after anticipators are
            // stopped and old lines are cleared.
            return new SequenceAction(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
                GiantWolfActionPlans.Spin.SpinStart(engine, config.SpinStartDelay, new Vector2D(0, config.SpinSpeed), config.AccelerationDuration, config.SymbolReels)
                );
        }

        public override AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            if (!spinConfig.UseAnticipation)
            {
                return BuildStopRegularSpinPlan(viewReels, spinConfig, anticipationConfig, sounds);
            }
            return BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
        }

        private AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipationConfig, IReelSoundModel sounds)
        {
            // ScatterIcons[0] is passed as the bonus icon that blinks on landing, so the scatter
            // list must not be empty.
            var actions = new List<AbstractIntervalAction>
            {
                GiantWolfActionPlans.Spin.RegularSpinStop(engine, config.SpinStopDelay, config.SymbolReels, viewReels, anticipationConfig, sounds, ScatterIcons[0]),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            };
            return new SequenceAction(actions, true);
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            // Reorders the passed line's indexes by reel (index modulo ReelCount) and changes the
            // line itself. OrderBy is stable, so indexes on the same reel keep their order. For
            // example, with 5 reels, [6, 2, 10] has reel keys 1, 2, 0 and becomes [10, 6, 2].
            winLine.IconsIndexes = winLine.IconsIndexes.Select(p => new { Id = p, Reel = p % engine.ReelConfig.ReelCount }).OrderBy(p => p.Reel).Select(p => p.Id).ToList();
            return base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);
        }
    }
}
