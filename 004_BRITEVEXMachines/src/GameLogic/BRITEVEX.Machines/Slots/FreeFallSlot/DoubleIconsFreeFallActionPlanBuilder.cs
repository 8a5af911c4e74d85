/*
 * Extends the free-fall action plan so that every double icon on a win line gets a vertical middle
 * line. The middle lines are placed at the front of the line data the base builds for the excluded
 * line. Each win-line icon position is decoded into a reel and a row and looked up in the visible
 * reels. IsDoubled decides which icons qualify, and subclasses may override it.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Graphics;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.FreeFallSlot
{
    internal class DoubleIconsFreeFallActionPlanBuilder : FreeFallActionPlanBuilder
    {
        private readonly List<int> _doubleIcons;

        public DoubleIconsFreeFallActionPlanBuilder(FreeFallReelsEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            IReelsIconsObject animRenderer, FastString animationName, FastString bangAnimName, float fallDelay, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, List<int> doubleIcons)
            : base(engine, lineModel, lineRenderer, animRenderer, animationName, bangAnimName, fallDelay, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            // Private, so subclasses that need the list keep their own copy.
            _doubleIcons = doubleIcons;
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var result = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);
            // InsertRange at 0 puts the middle lines ahead of the lines the base produced for this
            // win line.
            result.LinesBatch.InsertRange(0, CreateMiddleLines(winLine, viewReels));
            return result;
        }

        protected virtual IEnumerable<ColoringLine> CreateMiddleLines(Line winLine, IReadOnlyList<List<int>> viewReels)
        {
            var middleLines = new List<ColoringLine>();
            var lineIdx = winLine.LineIndex - 1;
            // Every middle line takes the color of the payline's first vertex and the payline's
            // width.
            var color = this.lineModel.GetLine(lineIdx).Line.Vertices[0].Color;
            var width = this.lineModel.GetLine(lineIdx).Line.Width;
            
            foreach (var iconsIndexe in winLine.IconsIndexes)
            {
                // Positions are numbered row by row: reel = index % reelCount and row = index /
                // reelCount. With 5 reels, index 7 is reel 2, row 1.
                var reel = iconsIndexe % this.reelCount;
                var idx = iconsIndexe / this.reelCount;
                var drawIdx = viewReels[reel][idx];
                if (IsDoubled(drawIdx, winLine, viewReels))
                {
                    middleLines.Add(new ColoringLine(color, new Polyline(AddMiddleLine(this.lineModel.GetSymbolBoundLineData(iconsIndexe)), width, false)));
                }
            }

            return middleLines;
        }

        protected virtual bool IsDoubled(int drawIdx, Line winLine, IReadOnlyList<List<int>> viewReels)
        {
            return this._doubleIcons.Contains(drawIdx);
        }

        /// <summary>
        /// Builds a two-point vertical segment through the horizontal center of the symbol's
        /// bounding box, colored like the source's first point. For example, points spanning x 10
        /// to 30 and y 0 to 40 give a segment from (20,0) to (20,40). The source needs at least one
        /// point, because Min and Max throw on an empty array.
        /// </summary>
        protected PolylineData AddMiddleLine(PolylineData source)
        {
            var points = new PolylineDataItem[source.Count];
            for (var i = 0; i < source.Count; i++)
            {
                points[i] = source[i];
            }

            var minX = points.Min(p => p.Point.X);
            var minY = points.Min(p => p.Point.Y);
            var maxX = points.Max(p => p.Point.X);
            var maxY = points.Max(p => p.Point.Y);
            var middleX = (minX + maxX) * .5f;

            var lineData = new PolylineData(new[]
            {
                new PolylineDataItem(new Vector2D(middleX, minY), points[0].Color),
                new PolylineDataItem(new Vector2D(middleX, maxY), points[0].Color)
            });

            return lineData;
        }
    }
}
