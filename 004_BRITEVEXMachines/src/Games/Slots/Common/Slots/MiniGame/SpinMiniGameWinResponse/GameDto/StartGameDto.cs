/*
 * Immutable snapshot of line count, bet and balance taken when a mini-game starts.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.GameDto
{
	public class StartGameDto
	{
		public readonly int LinesCount;
		public readonly double Bet;
		public readonly double StartBalance;

		public StartGameDto(int linesCount, double bet, double startBalance)
		{
			LinesCount = linesCount;
			Bet = bet;
			StartBalance = startBalance;
		}
	}
}
