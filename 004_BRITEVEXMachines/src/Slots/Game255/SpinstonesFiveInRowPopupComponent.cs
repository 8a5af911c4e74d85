/*
 * Chooses which icon id each position of a five-in-row win line is drawn with in the popup.
 * Whenever the position's reel shows a wild anywhere, that position is drawn as the first
 * configured wild.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components.Info;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game255
{
	class SpinstonesFiveInRowPopupComponent:FiveInRowPopupComponent
	{
		public SpinstonesFiveInRowPopupComponent (UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base (uiFactory, loadingOverlayFactory, commandFactory)
        {
        }
		
		/// <summary>
		/// Indexes are row-major ordinals: with 5 columns, index 12 is column 12 % 5 = 2, row 12 /
		/// 5 = 2. The output keeps the win line's icon order.
		/// </summary>
		protected override IList<int> ToIconDrawIds (SpinResponseEx response, Line winLine)
        {
			var result = new List<int>();
            foreach (var i in winLine.IconsIndexes)
            {
				var iconId = response.ViewReels[i % Params.SlotColumns][i / Params.SlotColumns];
				var viewColumn = response.ViewReels[ i % Params.SlotColumns ];
				// The check covers the whole column, not only this cell, so a reel with one wild
				// draws every selected position on it as Params.WildIcons[0].
				if(viewColumn.Any( p => Params.WildIcons.Contains( p ) ))
				{
					iconId = Params.WildIcons[0];
				}
				result.Add(iconId);
            }

            return result;
        }
	}
}
