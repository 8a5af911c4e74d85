/*
 * Builds scatter-win animation data. It finds the win line with index 0 whose first icon is a
 * scatter, adds a yellow coloring line for each icon position on it, and marks each of those icons
 * for animation. The same yellow lines are kept in _coloringLine so that ScatterLinesBlinking can
 * build a blink over them. CreateAnimationItem therefore has to run first; otherwise the blink
 * gets the lines from an earlier call, or none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.AnimationActions;
using SM.ReelsEngine;
using Evtero.Actions;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class YellowLineScatterLineAction : ScatterLineAction
    {
        /// <summary>
        /// This list is shared by CreateAnimationItem, which fills it, and ScatterLinesBlinking,
        /// which hands it to AllLinesBlinkAction.
        /// </summary>
        private readonly List<ColoringLine> _coloringLine = new List<ColoringLine>();

        public YellowLineScatterLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation, SoundPlayerNode winLinesSound, SoundPlayerNode spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        public AllLinesBlinkAction ScatterLinesBlinking()
        {
            return new AllLinesBlinkAction(Engine, _coloringLine, LineRenderer, Config);
        }

        protected override AnimationLinesDataItem CreateAnimationItem()
        {
            // The list is cleared on every call, so lines from a previous spin are not blinked
            // again.
            _coloringLine.Clear();
            AnimationLinesDataItem animationItem = new AnimationLinesDataItem();
            int reelsCount = Engine.ReelConfig.ReelCount;
            // Flat icon index t maps to reel t % reelsCount and row t / reelsCount. With 5 reels,
            // index 7 gives reel 2, row 1. Only the first icon of a candidate line is tested for
            // being a scatter; if no line matches, the result is null.
            Line scatterLine = WinLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(ViewReels[p.IconsIndexes.First() % reelsCount][p.IconsIndexes.First() / reelsCount]));
            // With no matching line, or a line with no icon indexes, an empty item is returned and
            // _coloringLine stays empty.
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (int t in scatterLine.IconsIndexes)
                {
                    ColoringLine coloringLine = new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(t).Line);
                    animationItem.LinesBatch.Add(coloringLine);
                    _coloringLine.Add(coloringLine);
                    // This uses the same split as above, so the icon batch refers to the exact
                    // cells that the yellow lines outline.
                    int reel = t % reelsCount;
                    int lineIndex = t / reelsCount;
                    int viewIconId = ViewReels[reel][lineIndex];
                    animationItem.IconsBatch.Add(new IconIndex(reel, lineIndex, viewIconId, true));
                }
            }
            return animationItem;
        }
    }
}
