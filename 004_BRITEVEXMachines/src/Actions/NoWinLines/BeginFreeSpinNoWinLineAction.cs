using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using SM.ReelsEngine;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.BaseGame.Config;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
    /// <summary>
    /// Keeps all of ScatterLineAction's behaviour except where its coloring lines come from. Those
    /// lines are computed by NoWinLinesUtils from the win lines, view reels, engine and line model.
    /// </summary>
    internal class BeginFreeSpinNoWinLineAction : ScatterLineAction
    {
        public BeginFreeSpinNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation,
            SoundPlayerNode winLinesSound, SoundPlayerNode spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        /// <summary>
        /// The lines are recomputed on each call and nothing is cached, so they follow the current
        /// WinLines and ViewReels.
        /// </summary>
        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
        }
    }
}
