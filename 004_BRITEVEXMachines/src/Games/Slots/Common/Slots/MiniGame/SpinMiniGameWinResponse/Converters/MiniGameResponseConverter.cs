/*
 * Turns a scatter mini-game response into a display DTO. The feature with the highest bet
 * multiplier is marked as the "win all" feature, with its id and array index.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.GameDto;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.Converters
{
	public static class MiniGameResponseConverter
	{
		public static MiniGameResponseDto Convert(Networking.Model.SpinMiniGameWinResponse response)
		{
			var winAllData = FindWinAllId(response.ScatterFeatures);
			var winAllFeatureId = winAllData.Item1;
			var winAllFeatureIdIndex = winAllData.Item2;
			return new MiniGameResponseDto(response.Choose, response.ScatterFeatures, winAllFeatureId, winAllFeatureIdIndex, response.UserStatus.Balance);
		}

		/// <summary>
		/// A strict comparison keeps the first maximum. Example: multipliers [2, 5, 5] give index 1
		/// and that feature's id. An empty array gives (-1, -1).
		/// </summary>
		static Tuple<int, int> FindWinAllId(ScatterFeature[] features)
		{
			var max = -1;
			var winAllId = -1;
			var winAllFeatureIdIndex = -1;
			for (int i = 0; i < features.Length; i++)
			{
				if (features[i].BetMultiplier > max)
				{
					max = features[i].BetMultiplier;
					winAllId = features[i].Id;
					winAllFeatureIdIndex = i;
				}
			}
			return new Tuple<int, int>(winAllId, winAllFeatureIdIndex);
		}
	}
}
