/*
 * Immutable result of a scatter mini-game: the chosen item, all features, the win-all feature's id
 * and index (-1 when there are no features), and the balance afterwards.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.GameDto
{
	public class MiniGameResponseDto
	{
		public readonly int ChoiceId;
		public readonly ScatterFeature[] Features;
		public readonly int WinAllId;
		public readonly int WinAllFeatureIdIndex;
		public readonly double FinishBalance;

		public MiniGameResponseDto(int choiceId, ScatterFeature[] features, int winAllId, int winAllFeatureIdIndex, double finishBalance)
		{
			ChoiceId = choiceId;
			Features = features;
			WinAllId = winAllId;
			WinAllFeatureIdIndex = winAllFeatureIdIndex;
			FinishBalance = finishBalance;
		}
	}
}
