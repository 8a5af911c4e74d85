/*
 * Extends the regular wild action-plan builder so that highlighting a winning line also draws a
 * vertical line through the middle of every listed double icon on that line, in the line's colour
 * and width. MakeExcludedLineDataItem takes the base result and prepends these lines.
 * CreateMiddleLines finds the double icons from the line's icon indexes and the visible reels.
 * AddMiddleLine reduces an icon's bounding polyline to a two-point vertical segment.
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

namespace BRITEVEX.Machines.Slots.Games.Common
{
  /// <summary>
  /// Специальный строитель экшен-планов для слотов линейно-декорируемых иконок:
  /// поверх сдвоенных иконок рисуем вертикальную линию-декор
  /// </summary>
  internal class DoubleIconsActionPlanBuilder : RegularWildActionPlanBuilder
  {
    private readonly IList<int> _doubleIcons;

    public DoubleIconsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
      FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
      IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons,
      IWildEnumerator wildEnumerator, IList<int> doubleIcons)
      : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
        wildIcons, scatterIcons, wildEnumerator)
    {
      _doubleIcons = doubleIcons;
    }

    protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels,
      int wildIconIndex = -1)
    {
      var result = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);
      
      // The middle lines are inserted at the front of LinesBatch, ahead of every line the base
      // builder produced.
      result.LinesBatch.InsertRange(0, CreateMiddleLines(winLine, viewReels));

      return result;
    }

    /// <summary>
    /// Создает цветные вертикальные линии для сдвоенных иконок (задаются в конструкторе) выигрышной линии
    /// </summary>
    protected virtual IEnumerable<ColoringLine> CreateMiddleLines(Line winLine, IReadOnlyList<List<int>> viewReels)
    {
      var result = new List<ColoringLine>();

      // Win lines are numbered from one, while the line model is looked up from zero.
      var lineIndex = winLine.LineIndex - 1;

      var color = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
      var lineWidth = lineModel.GetLine(lineIndex).Line.Width;

      foreach (var idx in winLine.IconsIndexes)
      {
        // Icon indexes run row by row across the reels. With 5 reels, index 7 is reel 2, row 1.
        var reel = idx % reelCount;
        var pos = idx / reelCount;

        var icon = viewReels[reel][pos];

        if (!IsDoubled(icon)) continue;

        var illuminatedIconLine = new Polyline(AddMiddleLine(lineModel.GetSymbolBoundLineData(idx)), lineWidth, false);

        result.Add(new ColoringLine(color, illuminatedIconLine));
      }

      return result;
    }

    /// <summary>
    /// Проверяет, является ли иконка drawIdx сдвоенной
    /// </summary>
    protected virtual bool IsDoubled(int drawIdx)
    {
      return _doubleIcons.Contains(drawIdx);
    }

    /// <summary>
    /// Рисует среднюю линию для иконки
    /// source - данные с координатами иконки
    /// </summary>
    protected PolylineData AddMiddleLine(PolylineData source)
    {
      // Копируем точки в массив
      var golfer = new PolylineDataItem[source.Count];
      for (var i = 0; i < source.Count; i++) golfer[i] = source[i];

      // The segment spans the icon bounds from top to bottom at their horizontal centre, coloured
      // like the first source point. For example, bounds x 10..50 and y 0..80 give a segment from
      // (30,0) to (30,80).
      var minX = golfer.Min(p => p.Point.X);
      var minY = golfer.Min(p => p.Point.Y);
      var maxX = golfer.Max(p => p.Point.X);
      var maxY = golfer.Max(p => p.Point.Y);

      var x = (minX + maxX) * 0.5f;

      var line = new PolylineData(new[]
      {
        new PolylineDataItem(new Vector2D(x, minY), golfer[0].Color),
        new PolylineDataItem(new Vector2D(x, maxY), golfer[0].Color)
      });

      return line;
    }
  }
}
