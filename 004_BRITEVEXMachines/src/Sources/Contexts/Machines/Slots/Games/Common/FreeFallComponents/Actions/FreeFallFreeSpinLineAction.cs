using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions
{
    // A free fall free spin's win lines, shown before the winning icons explode and the respin falls in: the free spins' line
    // action (the lines blink once, the free spins' music lowered under the lines' win sound).
    internal class FreeFallFreeSpinLineAction : FreeSpinNoWinLineAction
    {
        public FreeFallFreeSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
        }
    }
}
