/*
 * Three converters map a pick response into a round result, and each decides Finished its own way.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

using System;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
	public class DoorsRoundConverter : ServerConverter<DoorsRoundDto> {
		public override DoorsRoundDto Convert( CommonResponse response ) {
			// levelAmount is also passed as the pick count.
			var value = new DoorsRoundDto( response.bonusRound, (int)response.amount, (int)response.levelAmount );
			// Example: icons {5,2,5} with selection 0 give Current 5 and Count 2.
			var current = response.icons[response.userSelection];
			value.Current = current;
			value.Count = response.icons.Count( p => p == current );
			value.Finished = response.levelAmount > 0;
			return value;
		}
	}

	public class RabbitRoundConverter : ServerConverter<CommonDto> {
		public override CommonDto Convert( CommonResponse response ) {
			var value = new CommonDto( response.bonusRound, (int)response.amount, 1 );
			value.LevelAmount = (int)response.levelAmount;
			value.Icons = response.icons;
			// Finished only when the response carries at least one icon.
			value.Finished = response.icons != null && response.icons.Length > 0;
			return value;
		}
	}

	public class PotionRoundConverter : ServerConverter<CommonDto> {
		public override CommonDto Convert( CommonResponse response ) {
			var value = new CommonDto( response.bonusRound, (int)response.amount, 1 );
			value.Values = response.values;
			value.Icons = response.icons;
			// A zero icon under the selection ends the round.
			value.Finished = response.icons[response.userSelection] == 0;
			return value;
		}
	}
}
