/*
 * Picks the icon shown by the five-in-a-row popup. The first win line with any non-wild icon
 * yields its most frequent non-wild icon. The result is -1 when there are no lines or every line
 * is wilds only.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Logging;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game37
{
    internal class SportsFeverFiveInRowPopupComponent : FiveInRowPopupComponent
    {

        public SportsFeverFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        { }

        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            foreach (var line in winLines)
            {
                var winLineIconDrawIds = ToIconDrawIds(response, line);
                var svc = winLineIconDrawIds.ToList();
                // Except also removes duplicates, so each non-wild id appears once with its count:
                // ids [3,3,W,5,3] give 3→3 and 5→1 and return 3, and because OrderByDescending is
                // stable, a tie keeps the earlier id.
                var groups =
                    svc.Except(Params.WildIcons)
                        .Select(i => new KeyValuePair<int, int>(i, winLineIconDrawIds.Count(n => n == i)))
                        .OrderByDescending(k => k.Value);
                if (groups.Any())
                    return groups.First().Key;
            }

            return -1;
        }
    }
}
