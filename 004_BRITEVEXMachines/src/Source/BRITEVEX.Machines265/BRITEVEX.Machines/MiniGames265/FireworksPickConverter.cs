/*
 * Maps a server response into a fireworks pick, turning each zIcons entry into an int.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame262
{
	public class FireworksPickConverter : ServerConverter<FireworksPickDto>
	{
		#region Methods

		public override FireworksPickDto Convert(CommonResponse response)
		{
			// IsBigWin is true only when zIcons has exactly one entry that converts to 0: [0]
			// gives true, [0, 3] gives false. The length test runs first, so First is never called
			// on an empty array.
			var zIcons = response.zIcons;
			return new FireworksPickDto
			{
				Icons = response.icons,
				IsBigWin = zIcons.Length == 1 && System.Convert.ToInt32(zIcons.First()) == 0,
				LevelAmount = (long) response.levelAmount,
				TotalWin = (long) response.amount,
				zIcons = zIcons.Select(new Func<object, int>(System.Convert.ToInt32)).ToArray(),
				Selection = response.userSelection
			};
		}
	}

	#endregion
}
