/*
 * Builds the highlight for a scatter win and lets a blink action reuse the same lines.
 * CreateAnimationItem picks the first win line with LineIndex 0 whose first cell holds a scatter
 * icon. Each cell of that line gets a yellow outline and an icon entry in one animation item. The
 * outlines are also kept in _coloringLine, which ScatterLinesBlinking hands to an
 * AllLinesBlinkAction, so the blink only has lines once CreateAnimationItem has run for the
 * current spin.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.DynamicSymbols;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using Evtero.Scene;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game23
{
    internal class CarnivalFrenzyScatterLineAction : ScatterLineAction
    {
        /// <summary>
        /// Refilled by every CreateAnimationItem call and shared with the blink action built by
        /// ScatterLinesBlinking.
        /// </summary>
        private readonly List<ColoringLine> _coloringLine = new List<ColoringLine>();

        public CarnivalFrenzyScatterLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        /// <summary>
        /// Passes the field's list instance, so the blink shows the outlines from the latest
        /// CreateAnimationItem call; before that the list is empty.
        /// </summary>
        public AllLinesBlinkAction ScatterLinesBlinking()
        {
            return new AllLinesBlinkAction(Engine, _coloringLine, LineRenderer, Config);
        }

        protected override AnimationLinesDataItem CreateAnimationItem()
        {
			// Clearing first keeps outlines from an earlier spin from piling up in the shared
			// list.
			_coloringLine.Clear();
			var animationItem = new AnimationLinesDataItem();
			var reelCount = Engine.ReelConfig.ReelCount;

			// Cell indexes run row by row, so reel = index % reelCount and row = index /
			// reelCount; with 5 reels, index 7 is reel 2, row 1.
			var line = WinLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(ViewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            // If no such line exists, the returned item and _coloringLine both stay empty.
            if (line != null && line.IconsIndexes != null)
            {
                foreach (var index in line.IconsIndexes)
                {
                    // The same ColoringLine object goes into the animation batch and into the
                    // blink list.
                    var coloringLine = new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(index).Line);
                    animationItem.LinesBatch.Add(coloringLine);
                    _coloringLine.Add(coloringLine);
					var reelIndex = index % reelCount;
					var symIndex = index / reelCount;
					var symbol = ViewReels[reelIndex][symIndex];
                    animationItem.IconsBatch.Add(new IconIndex(reelIndex, symIndex, symbol, true));
                }
            }

            return animationItem;
        }
    }

}
