/*
 * Adds a vertical middle line through each doubled symbol on a win line when that line is built as
 * excluded line data. The lines are built from each symbol's bound outline and inserted ahead of
 * the base line batch. Line sounds start through the shared helper with the wild list and true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using Sounds = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Sounds;
using Evtero;
using Evtero.Actions;
using Evtero.Graphics;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game300
{
    internal class DiamondsOfIndiaActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Drawable ids 12 to 17 receive a middle line; any other id on the win line gets none.
        /// </summary>
        private readonly IList<int> _doubledIds = new List<int> { 12, 13, 14, 15, 16, 17 };

        public DiamondsOfIndiaActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var animationData = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);

            // Inserting at index 0 puts the middle lines before the lines the base batch already
            // holds.
            animationData.LinesBatch.InsertRange(0, CreateMiddleLines(winLine, viewReels));

            return animationData;
        }

        private IEnumerable<ColoringLine> CreateMiddleLines(Line winLine, IReadOnlyList<List<int>> viewReels)
        {
            var result = new List<ColoringLine>();
            // The line model is read at LineIndex - 1, and every middle line takes that line's
            // width and its first vertex's color.
            var lineIndex = winLine.LineIndex - 1;
            var lineColor = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
            var lineWidth = lineModel.GetLine(lineIndex).Line.Width;
            foreach (var coordinate in winLine.IconsIndexes)
            {
                // Icon coordinates are row-major with reelCount columns: with 5 reels, coordinate
                // 7 is reel 2, row 1.
                var reelIndex = coordinate % reelCount;
                var rowIndex = coordinate / reelCount;
                var drawIdx = viewReels[reelIndex][rowIndex];
                if (IsDoubled(drawIdx))
                {
                    result.Add(new ColoringLine(lineColor, new Polyline(AddMiddleLine(lineModel.GetSymbolBoundLineData(coordinate)), lineWidth, false)));
                }
            }
            return result;
        }

        private bool IsDoubled(int drawIdx)
        {
            return _doubledIds.Contains(drawIdx);
        }

        /// <summary>
        /// Reduces a symbol's bound outline to one vertical segment through its horizontal centre,
        /// spanning its full height and colored like the outline's first point. A bound from x 10
        /// to 30 and y 0 to 40 gives (20, 0) to (20, 40). An empty outline makes Min throw
        /// InvalidOperationException.
        /// </summary>
        private PolylineData AddMiddleLine(PolylineData source)
        {
            // yes,it is not the cleanest code
            var points = new PolylineDataItem[source.Count];
            for (var i = 0; i < source.Count; i++)
            {
                points[i] = source[i];
            }

            var minX = points.Min(p => p.Point.X);
            var minY = points.Min(p => p.Point.Y);
            var maxX = points.Max(p => p.Point.X);
            var maxY = points.Max(p => p.Point.Y);
            var midX = (minX + maxX)*0.5f;
            var result = new PolylineData(new[]
            {
                new PolylineDataItem(new Vector2D(midX, minY), points[0].Color),
                new PolylineDataItem(new Vector2D(midX, maxY), points[0].Color),
            });
            return result;
        }

        protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            // Passes the wild icon list and true as the last arguments of the shared line-sound
            // helper.
            return Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, true);
        }
    }
}
