/*
 * A bonus no-win-line action whose all-lines blink step is handed to a wilds component. Whatever
 * animation that component builds from the visible reels and win lines wraps the ordinary blink of
 * the coloring lines.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityBonusNoWinLineAction : BonusNoWinLineAction
    {
        private readonly BigCityWildsComponent _wildsComponent;

        public BigCityBonusNoWinLineAction(ReelEngine engine,
            List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject sound, BigCityWildsComponent wildsComponent)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, sound)
        {
            _wildsComponent = wildsComponent;
        }

        /// <summary>
        /// Only the blink step is overridden, so the base class keeps the rest of its behaviour.
        /// The plain AllLinesBlinkAction is built first and passed in as the inner action.
        /// </summary>
        protected override AbstractIntervalAction AllLinesBlinkAction()
        {
            return _wildsComponent.GetAnimation(ViewReels, WinLines, new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config));
        }
    }
}
