/*
 * For the N-in-row popup, collects each winning line of a spin that is long enough to count. Each
 * qualifying line is stored as a list of icon ids keyed by its line index, and the length of the
 * longest list is recorded.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
  internal class JaguarQueensNInRowPopupComponent : NInRowPopupComponent
  {
    private const int LowIconCount = 5;
    private const int HighIconCount = 7;
    private readonly IList<int> _lowIcons = new[] {7, 8, 9, 10, 11, 12};

    public JaguarQueensNInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
      CommandFactory commandFactory)
      : base(uiFactory, loadingOverlayFactory, commandFactory)
    {
    }

    protected override void FillDrawIdsDict(SpinResponse current)
    {
      _winLinesDrawIds = new Dictionary<int, List<int>>();
      foreach (var line in current.WinLines.Where(p => p.WinAmount > 0.0))
      {
        List<int> lineIds = new List<int>();
        List<int> iconsIndexes = line.IconsIndexes;
        // Positions are flattened row by row, so position p is reel p % SlotColumns and row p /
        // SlotColumns.
        List<int> drawIds = iconsIndexes.Select(index => current.ViewReels[index % Params.SlotColumns][index / Params.SlotColumns]).ToList();
        bool isAllIconsIslow = drawIds.All(i => _lowIcons.Contains(i) || Params.WildIcons.Contains(i));
        if (isAllIconsIslow)
        {
          // A line made only of low icons and wilds counts its positions as they are and needs at
          // least 5 of them.
          if (drawIds.Count >= LowIconCount)
          {
            _winLinesDrawIds[line.LineIndex] = drawIds;
          }
        }
        else
        {
          foreach (int drawId in drawIds)
          {
            if (drawId < _firstDoubledId)
            {
              lineIds.Add(drawId);
              continue;
            }
            // On any other line, each doubled id becomes two copies of its normal id, with the
            // double wild becoming the plain wild. A 5-icon line with two doubled icons yields 7
            // entries and qualifies.
            int normalId = drawId == _doubleWildIconId ? _wildIconId : drawId - _doubleIdOffset;
            lineIds.Add(normalId);
            lineIds.Add(normalId);
          }
          if (lineIds.Count >= HighIconCount)
          {
            _winLinesDrawIds[line.LineIndex] = lineIds;
          }
        }
      }
      // When no line qualifies, the maximum falls back to 5.
      _maxCount = _winLinesDrawIds.Keys.Count > 0 ? _winLinesDrawIds.Values.Max(p => p.Count) : 5;
    }
  }
}
