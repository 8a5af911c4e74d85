/*
 * Supplies the free-spin win-line animation for this game. With no winning lines, it returns the
 * configured no-win delay. Otherwise, it plays the win sound, blinks all winning lines as one
 * batch inside a RepeatAction, and then stops the sound. FlamingDevilsFreespinAnimationComponent
 * ends this sequence when its bottom-panel counting finishes, which bounds the looping blink.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.Config;
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.Lines;
    using ReelsEngine.ReelsSceneObjects;
    using BRITEVEX.Machines.Slots.Games.Common;

    internal class FlamingDevilsWildActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public FlamingDevilsWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return BuildAnimation(winLines, viewReels, config, sounds);
        }

        private AbstractIntervalAction BuildAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (winLines.Count == 0)
                return ActionPlans.Delay((float)config.NoWinDelay);

            var lines = new AnimationLinesData();
            var animationLinesDataItem = new AnimationLinesDataItem();
            // Line index 0 is skipped, and the others are treated as 1-based, so LineIndex 3
            // fetches lineModel.GetLine(2).
            foreach (var line in winLines.Where(line => line.LineIndex != 0))
                animationLinesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            // All lines go into one data item, so they animate together rather than one after
            // another.
            lines.Add(animationLinesDataItem);

            var performLinesAnimations = new List<AbstractIntervalAction>
            {
                ActionPlans.Sounds.Play(sounds.GetWinSound()),
                new RepeatAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, lines, animationName, config.BlinkDuration, 1, WildIcons, WildEnumerator, viewReels, wildActivator)),
                ActionPlans.Sounds.Stop(sounds.GetWinSound())
            };

            return new SequenceAction(performLinesAnimations);
        }
    }
}
