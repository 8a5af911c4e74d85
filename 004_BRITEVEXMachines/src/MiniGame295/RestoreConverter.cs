/*
 * Rebuilds a saved round from a CommonResponse: picks, multiplier, points and icons are taken
 * over, earlier choices come from the RESTORE_CHOISES entry or stay empty without it, and each
 * icon gets a state name.
 */
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public class RestoreConverter : ServerConverter < RestoreDto >
	{
		public override RestoreDto Convert( CommonResponse response )
		{
			RestoreDto dto = new RestoreDto
			{
				Picks = response.bonusMaxLevel, 
				Multiplier = response. multiplayer, 
				Points = ( long )response.amount, 
				Icons = response.icons,
				SelectedIndexes = response.additionalValues.ContainsKey( "RESTORE_CHOISES" ) ? ( ( response.additionalValues[ "RESTORE_CHOISES" ] as object[] ) ).Select( System.Convert.ToInt32 ).ToList() : new List<int>()
			};

			if ( response.icons != null )
			{
				// Positive icons map to rpoints, -2 to rmultiplier, and anything else, such as 0
				// or -1, to rpicks.
				dto.SelectedStates = new List < string > ( response.icons.Select ( i => ( i > 0 ? "rpoints" : ( i == -2 ? "rmultiplier" : "rpicks" ) ) ) );
			}

			return dto;
		}
	}
}
