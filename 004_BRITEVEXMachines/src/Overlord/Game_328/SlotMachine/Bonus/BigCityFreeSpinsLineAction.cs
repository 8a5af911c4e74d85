/*
 * A free-spin no-win-line action that replaces only the all-lines blink with the wilds component's
 * animation. That animation is built from the view reels and win lines around a plain
 * AllLinesBlinkAction.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityFreeSpinsLineAction : FreeSpinNoWinLineAction
    {
        private readonly BigCityWildsComponent _wildsComponent;

        public BigCityFreeSpinsLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound, BigCityWildsComponent wildsComponent) :
            base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
            _wildsComponent = wildsComponent;
        }

        /// <summary>
        /// The inner blink takes its lines from GetColoringLines() and uses the engine, renderer
        /// and config given to the constructor. The wilds component decides how that blink is
        /// wrapped.
        /// </summary>
        protected override AbstractIntervalAction AllLineBlinkAction(IEnumerable<ColoringLine> lines)
        {
            return _wildsComponent.GetAnimation(_viewReels, WinLines, 
                new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config));
        }
    }
}
