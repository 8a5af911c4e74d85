/*
 * Finds the largest rectangular block of icons on the reels that forms a stack overlapping the
 * winning lines. GetSuperStack tries sizes from the full reel area down to MinStackSize, with
 * width in the outer loop, so a wider block is tried before a taller one. For each size it tries
 * every column offset and, within it, every row offset. It returns the first block that gets an
 * icon id other than -1 and passes WinLinesContainStackIcons. Subclasses change how a block's icon
 * id is chosen by overriding GetSuperStackIconId.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
  /// <summary>
  /// Детектор стэков (композитных значков)
  /// </summary>
  public class SuperStackDetector : BaseStackDetector
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public SuperStackDetector(Size minStackSize, Size reelAreaSize, IList<int> wildIconIds)
      : base (minStackSize, reelAreaSize, wildIconIds)
    {
      MinStackSize = minStackSize;
      ReelAreaSize = reelAreaSize;
      WildIconIds = wildIconIds;
    }

    /// <summary>
    /// Возвращает описание стэка, если он был найден, или <see cref="SuperStackDescription.Empty"/> в противном случае
    /// </summary>
    public SuperStackDescription GetSuperStack(List<List<int>> viewReels, List<Line> winLines)
    {
      // With no win lines, no search is made and an empty description is returned.
      if (winLines.Count == 0) return new SuperStackDescription();

      var icons = ConvertViewReelsToPlainList(viewReels);
      WinLinesIconCollection = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

      for (var width = ReelAreaSize.Width; width >= MinStackSize.Width; width--)
      {
        for (var height = ReelAreaSize.Height; height >= MinStackSize.Height; height--)
        {
          // xCount and yCount are the last valid start offsets. In a 5x3 area, a 3x2 block can
          // start at x 0..2 and y 0..1.
          var xCount = ReelAreaSize.Width - width;
          var yCount = ReelAreaSize.Height - height;

          for (var xIndex = 0; xIndex <= xCount; xIndex++)
          {
            for (var yIndex = 0; yIndex <= yCount; yIndex++)
            {
              var presumedIconsList = SelectIconSubgroup(icons, new Point(xIndex, yIndex), new Size(width, height));
              var presumedIconId = GetSuperStackIconId(presumedIconsList);
              
              if (presumedIconId != -1 && WinLinesContainStackIcons(presumedIconsList))
              {
                // For a block identified as a wild, the icon id is replaced by the result of
                // GetIconIdForStackedWild, computed from the win lines and all icons.
                if (IsWild(presumedIconId)) presumedIconId = GetIconIdForStackedWild(winLines, icons);

                var superStackDescription = new SuperStackDescription
                {
                  Position = new Point(xIndex, yIndex),
                  Size = new Size(width, height),
                  IconId = presumedIconId
                };
                superStackDescription.StackIcons.AddRange(presumedIconsList);
                superStackDescription.AdditionalIcons.AddRange(GetAdditionalStackItems(icons, superStackDescription));
                return superStackDescription;
              }
            }
          }
        }
      }

      return new SuperStackDescription();
    }
  }
}
