/*
 * Rebuilds the resume state from a server response: current values and icons, the earlier icons
 * stored under RESTORE_ICONS, and the earlier selection. It then decides whether the previous
 * round must be replayed, and which round that was.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

using System;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
	public class RestoreConverter : ServerConverter<RestoreDto> {
		public override RestoreDto Convert( CommonResponse response ) {
			var value = new RestoreDto( response.bonusRound, (int)response.amount, (int)response.levelAmount );
			value.Values = response.values;
			value.Icons = response.icons;
			var restore = response.GetAdditionalValues( "RESTORE_ICONS" );
			// Missing additional values yield an empty array, so the length check below never
			// compares against null.
			value.PreviousIcons = restore?.ToArray() ?? new int[] { };
			value.PreviousSelection = response.userSelection;
			value.CurrentRoundId = value.PreviousRoundId = response.bonusLevel;
			// && binds tighter than ||, so these are two separate tests. When either holds, the
			// previous round id is one less, wrapping below 1 by adding 3: level 1 gives 0, which
			// becomes 3.
			if ( response.bonusLevel == 1 && response.icons != null && response.icons.Length != value.PreviousIcons.Length ||
				response.bonusLevel == 2 && response.icons != null && response.icons.Length == value.PreviousIcons.Length ) {
				value.RestorePrevious = true;
				value.PreviousRoundId = value.CurrentRoundId - 1;
				if ( value.PreviousRoundId < 1 )
					value.PreviousRoundId += 3;
			}
			return value;
		}
	}
}
