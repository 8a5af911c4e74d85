/*
 * Converts the cells of a winning line into the icon draw IDs that the five-in-a-row popup
 * displays. Each ID is read from the response's view reels, unless its reel holds a wild anywhere,
 * in which case the first wild icon is reported instead.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Configs;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Common.Views.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game31
{
    class TexasBossFiveInRowPopupComponent : HQFiveInRowPopupComponent
    {
        public TexasBossFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {

        }

        /// <summary>
        /// Returns one ID per cell index, in the order of winLine.IconsIndexes.
        /// </summary>
        protected override IList<int> ToIconDrawIds(SpinResponseEx response, Line winLine)
        {
            var result = new List<int>();

            foreach (var iconIndex in winLine.IconsIndexes)
            {
                // Cell indexes are row-major: with 5 slot columns, index 7 reads reel 2, row 1.
                var iconId = response.ViewReels[iconIndex % Params.SlotColumns][iconIndex / Params.SlotColumns];

                // The whole reel is checked, not only this cell. So with a wild anywhere in reel
                // 2, every cell of the line on reel 2 is shown as WildIcons[0].
                if (response.ViewReels[iconIndex % Params.SlotColumns].Any(p => Params.WildIcons.Contains(p)))
                {
                    iconId = Params.WildIcons[0];
                }

                result.Add(iconId);
            }

            return result;
        }
    }
}
