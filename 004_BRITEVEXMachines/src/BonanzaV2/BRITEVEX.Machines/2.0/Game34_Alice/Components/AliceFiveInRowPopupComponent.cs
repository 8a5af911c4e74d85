/*
 * Chooses which icon the five-in-a-row popup shows. It takes the win line with the lowest
 * LineIndex, converts that line's icons to draw ids and returns the non-wild id that occurs most
 * often. With no wild icons configured it returns the line's first icon, and it returns -1 when
 * every icon on the line is wild.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game34
{
  internal class AliceFiveInRowPopupComponent : FiveInRowPopupComponent
  {
    public AliceFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
    {
    }

    protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
    {
      var allWinLines = winLines.ToList();
      // Appending int.MaxValue keeps Min defined when no lines are passed in.
      var firstLine = allWinLines.Select(winLine => winLine.LineIndex).Concat(new[] { int.MaxValue }).Min();
      var lineIconsIds = ToIconDrawIds(response, allWinLines.First(l => l.LineIndex == firstLine));

      if (Params.WildIcons.Count == 0)
        return lineIconsIds[0];

      // Except also drops duplicates, so each regular id appears once, which the ToDictionary keys
      // below require.
      var lineRegularIconIds = lineIconsIds.Except(Params.WildIcons).ToList();
      
      // Counts are taken over the full line; for example, ids [3, W, 3, 5, 3] give {3: 3, 5: 1},
      // so 3 is returned.
      var countByIconId = lineRegularIconIds.ToDictionary(iconId => iconId, iconId => lineIconsIds.Count(i => i == iconId));

      if (lineRegularIconIds.Count > 0)
      {
        var lineRegularIconId = countByIconId.First();
        foreach (var iconIdCountPair in countByIconId)
        {
          // The comparison is strict, so on a tie the entry enumerated first is kept.
          if (iconIdCountPair.Value > lineRegularIconId.Value)
          {
            lineRegularIconId = iconIdCountPair;
          }
        }

        return lineRegularIconId.Key;
      }

      return -1;
    }
  }
}
