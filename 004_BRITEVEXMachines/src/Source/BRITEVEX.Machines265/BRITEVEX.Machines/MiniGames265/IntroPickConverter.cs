/*
 * Maps a server response into an intro pick, using levelAmount cast to int as the number of picks.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame262
{
	public class IntroPickConverter : ServerConverter<IntroPickDto>
	{
		#region Methods

		public override IntroPickDto Convert(CommonResponse response)
		{
			return new IntroPickDto
			{
				Icons = response.icons,
				Picks = (int) response.levelAmount,
				Selection = response.userSelection
			};
		}
	}

	#endregion
}
