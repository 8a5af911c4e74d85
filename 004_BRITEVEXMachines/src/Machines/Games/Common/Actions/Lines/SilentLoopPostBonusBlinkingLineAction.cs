/*
 * Sets up a repeating blink of the winning lines that marks only the positions holding symbol 0.
 * Build wraps one SingleLineBlinkAction in a series inside a RepeatAction. CreateAnimationItem
 * supplies that blink with data: it walks the distinct icon positions of all win lines and reads
 * each position's symbol from ViewReels. For each symbol-0 position it adds a yellow line segment
 * and a highlighted icon entry.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots;
using System.Linq;
using Evtero.Ext;
using Evtero.Scene.Sound;
using ReelsEngine.Components.Data;
using ReelsEngine.Pull;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class SilentLoopPostBonusBlinkingLineAction : BaseAnimWinLineAction
    {
        public SilentLoopPostBonusBlinkingLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation,
            BaseSoundSceneObject winSound)
            : base(engine, winLines, viewReels, lineModel, lineRenderer, config, winSound, animation)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            var result = new List<AbstractIntervalAction>
            {
                new SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config,
                    Animation, CreateAnimationItem(), null),
            };

            return new SeriesAction(new RepeatAction(new SeriesAction(result)));
        }


        private AnimationLinesDataItem CreateAnimationItem()
        {
            var result = new AnimationLinesDataItem();

            // Distinct makes a position shared by several winning lines produce only one segment
            // and one icon entry.
            var indexes = WinLines.SelectMany(p => p.IconsIndexes).Distinct();
            foreach (var index in indexes)
            {
                // Indexes run row by row: the reel is index modulo ReelCount and the row is index
                // divided by ReelCount. For example, with 5 reels, index 7 gives reel 2 and row 1,
                // which is read as ViewReels[2][1].
                int r = index % Engine.ReelConfig.ReelCount;
                int e = index / Engine.ReelConfig.ReelCount;
                int symbol = ViewReels[r][e];
                // Positions holding any symbol other than 0 add nothing, so an item built from
                // lines with no symbol-0 position is empty.
                if (symbol == 0)
                {
                    result.LinesBatch.Add(new ColoringLine(Color.Yellow,
                        LineModel.GetSymbolBoundLine(index).Line));
                    result.IconsBatch.Add(new IconIndex(r, e, symbol, true));
                }
            }
            return result;
        }
    }
}
