/*
 * Highlights only line index 0, and only when the first icon of that winning line is a scatter.
 * Creating the animation item rebuilds a list of yellow ColoringLine objects for that line and
 * records each of its icons. ScatterLinesBlinking wraps that same list, so it reflects the latest
 * CreateAnimationItem call.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
    class TalesAndFablesScatterLineAction : ScatterLineAction
    {
        private readonly List<ColoringLine> _coloringLine = new List<ColoringLine>();

        public TalesAndFablesScatterLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winLinesSound,
            BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        public AllLinesBlinkAction ScatterLinesBlinking()
        {
            return new AllLinesBlinkAction(Engine, _coloringLine, LineRenderer, Config);
        }

        protected override AnimationLinesDataItem CreateAnimationItem()
        {
            // Cleared first so repeated calls do not accumulate lines; blink actions already
            // created share this list and see the change.
            _coloringLine.Clear();

            var item = new AnimationLinesDataItem();
            var reelCount = Engine.ReelConfig.ReelCount;
            var line = WinLines.FirstOrDefault(
                    p => p.LineIndex == 0 && ScatterIcons.Contains(ViewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            // With no matching line, an empty item is returned and the blink list stays empty.
            if (line != null && line.IconsIndexes != null)
            {
                foreach (var iconIndex in line.IconsIndexes)
                {
                    var clr = new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(iconIndex).Line);
                    item.LinesBatch.Add(clr);
                    _coloringLine.Add(clr);
                    var reelNumber = iconIndex%reelCount;
                    var iconPosition = iconIndex/reelCount;
                    var iconIndexKey = ViewReels[reelNumber][iconPosition];
                    // Every icon of the matched line is added with its icon id from ViewReels and
                    // its win sound enabled.
                    item.IconsBatch.Add(new IconIndex(reelNumber, iconPosition, iconIndexKey, winSound: true));
                }
            }
           return item;
        }
    }
}
