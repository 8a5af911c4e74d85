/*
 * A scatter line action whose line colouring uses the no-win-line helper and whose all-lines blink
 * is handed to BigCityWildsComponent, which may wrap it in a wild animation. Every other argument
 * passes straight through to the ScatterLineAction base.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Sound;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    internal class BigCityScatterNoWinLineAction : ScatterLineAction
    {
        private readonly BigCityWildsComponent _wildsComponent;

        public BigCityScatterNoWinLineAction(ReelEngine engine,
            List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer,
            ISpinConfig config, FastString animation,
            BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons, BigCityWildsComponent wildsComponent)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
            _wildsComponent = wildsComponent;
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
        }

        protected override AbstractIntervalAction AllLinesBlinkAction()
        {
            // The plain blink is built first and passed in; GetAnimation returns it unchanged in
            // regular slot state or when no wild sits on a win line.
            return _wildsComponent.GetAnimation(ViewReels, WinLines, new AllLinesBlinkAction(Engine, GetColoringLines(),
                    LineRenderer, Config));
        } 
    }
}
