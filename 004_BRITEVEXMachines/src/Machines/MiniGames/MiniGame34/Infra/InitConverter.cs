/*
 * Turns the initial server response into a CommonDto with a single pick, carrying the bonus round,
 * the truncated amount and the values.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

using System;

namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
	public class InitConverter : ServerConverter<CommonDto> {
		public override CommonDto Convert( CommonResponse response ) {
			var value = new CommonDto( response.bonusRound, (int)response.amount, 1 );
			value.Values = response.values;
			return value;
		}
	}
}
