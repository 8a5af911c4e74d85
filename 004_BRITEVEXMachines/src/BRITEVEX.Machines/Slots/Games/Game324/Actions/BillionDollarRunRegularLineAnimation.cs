/*
 * Animates the regular-spin win lines for game 324 and adds an extra middle segment for each
 * double icon on a winning line. The constructor caches the double-icon positions. Build attaches
 * a segment for each such position to that line's animation item before the base animation is
 * built. Each segment takes its color from lines already in the batch, falling back to the
 * symbol's bound-line color.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Game324.Actions
{
    internal class BillionDollarRunRegularLineAnimation : RegularSpinNoWinLineAction
    {
        private readonly List<int> _doubleIconsInWinLines;

        public BillionDollarRunRegularLineAnimation(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, 
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, List<int> wildIcons, List<int> doubleIcons, BaseSoundSceneObject sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, sound)
        {
            // The wild and double icon lists feed the helper, and the result is kept as a list
            // because Build and GetColoringLines both read it.
            _doubleIconsInWinLines = BillionDollarRunLineUtils.GetDoubleIcons(engine.ReelConfig.ReelCount, viewReels, WinLines, doubleIcons, wildIcons).ToList();
        }

        protected override AbstractIntervalAction Build()
        {
            // Runs before base.Build, so the added middle lines are already in each batch when the
            // base builds its animation.
            foreach (var line in WinLines)
            {
                var lineIndexes = line.IconsIndexes;
                // Only the positions of this line that appear in the cached double list get a
                // segment. A line holding no double icon adds nothing.
                foreach (var iconIndex in lineIndexes.Where(index => _doubleIconsInWinLines.Contains(index)))
                {
                    var animItem = GetAnimationItem(line);
                    // The segment uses the symbol's bound-line data and the width of that bound
                    // line, so it matches the outline drawn around the same symbol.
                    animItem.LinesBatch.Add(BillionDollarRunLineUtils.CreateMiddleLine(LineModel.GetSymbolBoundLineData(iconIndex), LineModel.GetSymbolBoundLine(iconIndex).Line.Width, GetColor(line, iconIndex)));
                }
            }
            return base.Build();
        }

        private Color GetColor(Line line, int index)
        {
            // The first line already in the batch sets the color. Once one middle line has been
            // added, later segments on the same line reuse its color. The bound-line color is used
            // only when the batch is empty or null.
            var item = GetAnimationItem(line);
            if (item.LinesBatch != null && item.LinesBatch.Count > 0)
            {
                return item.LinesBatch[0].Color;
            }

            return LineModel.GetSymbolBoundLine(index).Color;
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            // ViewReels and WildIcons come from the base here, unlike the sibling actions, which
            // store their own copies.
            return BillionDollarRunLineUtils.GetColoringLines(Engine, LineModel, ViewReels, WinLines, _doubleIconsInWinLines, WildIcons);
        }
    }
}
