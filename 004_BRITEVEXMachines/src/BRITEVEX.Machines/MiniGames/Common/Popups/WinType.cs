/*
 * Jackpot and Bonus alias BigWin and SmallWin, so they share the values 2 and 1.
 */
namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	public enum WinType
	{
		None,
		SmallWin,
		BigWin,

		Jackpot = BigWin,
		Bonus = SmallWin,

		Lose = 3,
		Win = 4
	}
}
