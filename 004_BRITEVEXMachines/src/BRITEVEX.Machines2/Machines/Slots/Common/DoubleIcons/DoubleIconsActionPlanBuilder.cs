/*
 * Extends the regular wild action plan builder so that winning lines also draw an extra
 * middle-line segment over each doubled icon they pass through. MakeExcludedLineDataItem builds
 * the base line data and then puts those segments in front. Which icons count as doubled comes
 * from a list given to the constructor. InitData can later refill that same list from feature data
 * under "DoubleIds".
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.BaseGame.ActionsPlayers;
using ReelsEngine.BaseGame.ReelNetAPI;
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Utils;
using BRITEVEX.Machines.Slots.Extensions;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.DoubleIcons
{
    internal class DoubleIconsActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly List<int> _doubleIcons;

        public DoubleIconsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, 
            IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, 
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, List<int> doubleIcons)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _doubleIcons = doubleIcons;
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var lineDataItem = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);

            // Inserting at index 0 places the middle segments before the base line entries in the
            // batch.
            lineDataItem.LinesBatch.InsertRange(0, CreateMiddleLines(winLine, viewReels));

            return lineDataItem;
        }

        protected virtual IEnumerable<ColoringLine> CreateMiddleLines(Line winLine, IReadOnlyList<List<int>> viewReels)
        {
            var result = new List<ColoringLine>();
            var lineModelLineIndex = winLine.LineIndex - 1;
            var color = lineModel.GetLine(lineModelLineIndex).Line.Vertices[0].Color;
            var lineWidth = lineModel.GetLine(lineModelLineIndex).Line.Width;
            
            foreach (var idx in winLine.IconsIndexes)
            {
                // Icon indexes are row-major across reels. With reelCount 5, idx 7 gives reel 2
                // and row 1.
                int reel = idx%reelCount;
                int row = idx/reelCount;
                // viewReels is indexed by reel and then row, and gives the draw icon id that is
                // checked against the doubled list.
                int drawIdx = viewReels[reel][row];
                if (IsDoubled(drawIdx))
                {
                    result.Add(new ColoringLine(color, LineUtils.AddMiddleLine(lineModel.GetSymbolBoundLineData(idx)).CreatePolyLine(lineWidth, false)));
                }
            }
            return result;
        }

        protected bool IsDoubled(int drawIdx)
        {
            return _doubleIcons.Contains(drawIdx);
        }

        public void InitData(Dictionary<string, object> data)
        {
            // Does nothing when there is no data, no list, or no "DoubleIds" key, so the current
            // list stays as it is.
            if (data == null || _doubleIcons == null || !data.ContainsKey("DoubleIds"))
                return;

            var doubleIds = global::BRITEVEX.Machines.SlotEngine.SlotEngineExt.GetIntArr(data["DoubleIds"]);
            // Clears and refills the same list instance in place, so any other holder of that list
            // sees the new ids too.
            _doubleIcons.Clear();
            _doubleIcons.AddRange(doubleIds);
        }
    }
}
