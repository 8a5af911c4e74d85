/*
 * Chooses the icon shown in this game's five-in-a-row popup.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        public WizardOfLuckFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        /// <summary>
        /// Walks the win lines in order and returns the first icon that is not wild, not in
        /// IconsToBecomeWild and not 16. A line W, W, 5, 5, 5 with W wild yields 5. Lines made only
        /// of excluded icons are skipped, and -1 is returned when none remain or winLines is empty.
        /// </summary>
        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            foreach (var winLine in winLines)
            {
                var icons = ToIconDrawIds(response, winLine);
                if (Params.WildIcons.Count == 0)
                {
                    // With no wilds configured, the first line's first icon is returned
                    // unfiltered.
                    return icons[0];
                }

                var iconsToShow = icons.Except(Params.WildIcons).Except(WizardOfLuckConstants.IconsToBecomeWild).Except(new[] { 16 }).ToList();
                if (iconsToShow.Count > 0)
                {
                    return iconsToShow[0];
                }
            }

            return -1;
        }
    }
}
