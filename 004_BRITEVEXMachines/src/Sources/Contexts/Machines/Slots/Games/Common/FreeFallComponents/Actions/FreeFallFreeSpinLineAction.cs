/*
 * Adds no behavior of its own: the constructor forwards its eight arguments unchanged to
 * FreeSpinNoWinLineAction, so this action builds and runs exactly as that base type does.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions
{
    internal class FreeFallFreeSpinLineAction : FreeSpinNoWinLineAction
    {
        public FreeFallFreeSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
        }
    }
}
