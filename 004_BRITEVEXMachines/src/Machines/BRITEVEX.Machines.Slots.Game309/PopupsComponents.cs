/*
 * Gives the five-in-a-row popup the icons to draw for a winning line. Each icon is taken from the
 * spin's visible reels, and a wild is shown instead whenever that icon's reel holds a wild
 * anywhere.
 */
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Shapes;
using Evtero.Utils;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using System.Collections.Generic;
using System.Linq;
using System;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    internal class LilGenieFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        public LilGenieFiveInRowPopupComponent (UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        protected override IList<int> ToIconDrawIds(SpinResponseEx response, Line winLine)
        {
            var icons = new List<int>();
            foreach (var iconId in winLine.IconsIndexes)
            {
                // Icon indexes are row-major: the reel is the index modulo SlotColumns and the row
                // is the index divided by it. For example, with 5 columns, index 7 maps to reel 2,
                // row 1.
                var iconDrawId = response.ViewReels[iconId % Params.SlotColumns][iconId / Params.SlotColumns];
                var reelIcons = response.ViewReels[iconId % Params.SlotColumns];
                // If a wild appears anywhere on that reel, the cell is drawn as the first
                // configured wild icon, whatever icon it actually holds.
                if (reelIcons.Any(p => Params.WildIcons.Contains(p)))
                {
                    iconDrawId = Params.WildIcons[0];
                }
                icons.Add(iconDrawId);
            }
            return icons;
        }

    }
}
