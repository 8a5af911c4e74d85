/*
 * Rebuilds the round from the response's step history by passing each step to the matching
 * converter.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame262
{
	public class RestoreConverter : ServerConverter<RestoreDto>
	{
		#region Methods

		public override RestoreDto Convert(CommonResponse response)
		{
			var introConverter = new IntroPickConverter();
			var fireworksConverter = new FireworksPickConverter();

			// The first history entry is taken as the intro pick, and every later entry becomes a
			// fireworks pick in the same order. An empty history makes First throw.
			var history = response.bonus_step_history;
			var restore = new RestoreDto
			{
				IntroPick = introConverter.Convert(history.First()),
				FireworksPicks = history.Skip(1).Select(p => fireworksConverter.Convert(p)).ToArray()
			};
			return restore;
		}

		#endregion
	}
}
