/*
 * Wraps a stop animation so that, when the response contains a valid superstack, the big video
 * decoder for that superstack is prepared first.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game328.Models;
using BRITEVEX.Machines.Slots.Games.Game329.Models;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal static class SilverLionUtils
    {
        /// <summary>
        /// Icon ids whose videos are named with both the icon id and the position.
        /// </summary>
        public static readonly int[] HighIcons = new[] { 2, 3, 4, 5, 6, 7, 12 };

        public static AbstractIntervalAction AppendDecodeAction(AbstractIntervalAction baseAction, SpinResponseEx current, ResponseSuperStackDetector detector, 
            MachinesEventAggregator aggregator, SilverLionBigVideoSceneObject bigVideo)
        {
            var superstack = detector.GetSuperStack(current);
            // The bottom panel is disabled before the preparation step, which waits for decoding,
            // and enabled after it; an invalid superstack leaves an empty step between them.
            return new SeriesAction(
                new FuncAction(() => aggregator.DisableBottomPanel.OnNext(Unit.Nothing), true),
                superstack.IsValid
                    ? bigVideo.GetPrepareAction(new ReelActivatorParameters(superstack.Position.X, superstack.Size.Width,
                        superstack.IconId, 0))
                    : new EmptyAction(),
                new FuncAction(() => aggregator.EnableBottomPanel.OnNext(Unit.Nothing), true),
                baseAction);
        }
    }
}
