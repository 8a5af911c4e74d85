/*
 * An N-in-row popup variant that maps a win line's positions to the icon ids to draw. Each
 * position is replaced by the first configured wild id whenever its reel column holds a wild in
 * any row.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using SM.Segmentation.API;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using SYDENOR.Common.View;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class AllReelWildsNInRowPopupComponent : LobbyPopups.NInRowPopupComponent
    {
        public AllReelWildsNInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory, IFeatureProvider featureProvider, IInGameNotificationsRepositoryProducer inGameNotificationsRepository, GenericCommandProxy commandProxy) : base(uiFactory, loadingOverlayFactory, commandFactory, featureProvider, inGameNotificationsRepository, commandProxy)
        {
        }

        /// <summary>
        /// For specific machines we must show only 1 wild card icon during the popup
        /// </summary>
        protected override int[] ToIconDrawIds(SpinResponseEx response, Line winLine)
        {
            // With 5 columns, position 12 maps to column 2, row 2. If column 2 holds a wild in any
            // row, that position draws as WildIcons[0], even when row 2 itself is not a wild.
            var icons = new int[winLine.IconsIndexes.Count];
            for (int i = 0; i < winLine.IconsIndexes.Count; ++i)
            {
                int p = winLine.IconsIndexes[i];
                var col = response.ViewReels[p % Params.SlotColumns];
                int icon = col[p / Params.SlotColumns];

                if (col.Any(x => Params.WildIcons.Contains(x)))
                {
                    // The first entry of WildIcons is used no matter which wild id the column
                    // actually contains.
                    icon = Params.WildIcons[0];
                }

                icons[i] = icon;
            }
            return icons;
        }
    }
}
