using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
  /// <summary>
  /// Детектор суперстаков для "сдвоенных" иконок (первая иконка линии, линейно декорируемая 
  /// с помощью соединительной линии)
  /// </summary>
  public class DoubleIconsSuperStackDetector : SuperStackDetector
  {
    private readonly IList<int> _doubleIcons;
    private readonly int _dubleIdOffset;

    public DoubleIconsSuperStackDetector(Size minStackSize, Size reelAreaSize, IList<int> wildIconIds, IList<int> doubleIcons, int dubleIdOffset) 
      : base(minStackSize, reelAreaSize, wildIconIds)
    {
      _doubleIcons = doubleIcons;
      _dubleIdOffset = dubleIdOffset;
    }

    /// <summary>
    /// Определяет идентификатор иконки для растянутого суперстака (стэка), состоящего из нескольких иконок одного типа, среди которых могут быть
    /// вайлды
    /// </summary>
    protected override int GetSuperStackIconId(List<IconInfo> iconsList)
    {
      if (iconsList == null || !iconsList.Any()) return -1;
      var iconsInTheStack = iconsList.Select(p => p.IconId).Distinct().ToList();
      if (iconsInTheStack.Count == 1) return iconsInTheStack[0];
      var nonWildIcons = iconsInTheStack.Except(WildIconIds).ToList();
      switch (nonWildIcons.Count)
      {
        case 0:
          return GetWildIcon();
        case 1:
          return nonWildIcons[0];
        case 2:
          if (_doubleIcons.Contains(nonWildIcons[1]) && nonWildIcons[1]- _dubleIdOffset == nonWildIcons[0])
          {
            return nonWildIcons[0];
          }
          else if (_doubleIcons.Contains(nonWildIcons[0]) && nonWildIcons[0] - _dubleIdOffset == nonWildIcons[1])
          {
            return nonWildIcons[1];
          }
          return -1;
        default:
          return -1;
      }
    }

    protected override int GetWildIcon()
    {
      // здесь мы используем тот факт, что в линейно декорируемых иконках сначала идут одиночные, а потом сдвоенные,
      // поэтому берем вайлд с максимальным индексом
      return WildIconIds.Max();
    }
  }
}
