using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.Device.Input;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Events;
using BRITEVEX.Machines.Slots.HUD.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Utils;
using BRITEVEX.Shared.Common.Views.Overlays.Commands;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    /// <summary>
    /// Picks the icon shown in the five-in-a-row popup. For each win line it counts the non-wild
    /// draw ids, but only in columns whose visible reel holds no wild, and returns the most
    /// frequent one. If no line yields a positive id with a positive count, it returns -1.
    /// </summary>
    internal class BabylonFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        /// <summary>
        /// Excluded from counting alongside Params.WildIcons, even when it is not in that set.
        /// </summary>
        private const int SingleWildId = 13;

        public BabylonFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            foreach (Line line in winLines)
            {
                IList<int> drawIds = ToIconDrawIds(response, line);
                // With no wild icons configured, the first line's first draw id is returned
                // directly, with no counting.
                if (Params.WildIcons.Count == 0)
                {
                    return drawIds[0];
                }
                var pairs = new Dictionary<int, int>();
                for (var i = 0; i < drawIds.Count; i++)
                {
                    int drawId = drawIds[i];
                    if (!Params.WildIcons.Contains(drawId) && drawId != SingleWildId)
                    {
                        // Position i in drawIds is used as reel column i of ViewReels, so the two
                        // lists are assumed to line up column for column.
                        List<int> iconIndeces = response.ViewReels[i];
                        // A column is dropped if any icon on its visible reel is wild, even when
                        // the line's own icon there is not.
                        if (iconIndeces.Any(r => Params.WildIcons.Contains(r)))
                        {
                            continue;
                        }
                        if (pairs.ContainsKey(drawId))
                        {
                            pairs[drawId]++;
                        } else
                        {
                            pairs.Add(drawId, 1);
                        }
                    }
                }
                if (pairs.Count > 0) {
                    // Highest count wins. OrderByDescending is stable, so on a tie the pair met
                    // first while enumerating the dictionary is kept. For example, drawIds
                    // [5,5,7,5,7] with no wild reels gives {5:3, 7:2}, and 5 is returned.
                    var result = pairs.OrderByDescending(i => i.Value).FirstOrDefault();
                    // Draw id 0 is never returned. A rejected result moves the loop on to the next
                    // line instead of stopping.
                    if (result.Key > 0 && result.Value > 0)
                    {
                        return result.Key;
                    }
                }
            }
            return -1;
        }
    }
}
