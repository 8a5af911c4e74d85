/*
 * A scatter line action whose line selection comes from NoWinLinesUtils. Every constructor
 * argument goes to ScatterLineAction unchanged. Only GetColoringLines is replaced, and it computes
 * the colored lines from WinLines, ViewReels, Engine and LineModel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    internal class BeginFreeSpinNoWinLineAction : ScatterLineAction
    {
        public BeginFreeSpinNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation,
            BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
        }
    }
}
