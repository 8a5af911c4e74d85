namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	/// <summary>Which page the finish popup of a mini game shows ("small_win" or "big_win"; None keeps the scene's own).</summary>
	public enum WinType
	{
		None,
		SmallWin,
		BigWin,

		// MiniGame341's BonusGameScenario names the pages of its win scene, which has small_win and big_win
		// only (Mg341Constants): a jackpot shows the big page, any other bonus win the small one
		Jackpot = BigWin,
		Bonus = SmallWin,

		// The data-driven popups whose pages stand on a control node (FinishPopupPagesNodeFree) have "lose" and "win" pages too
		Lose = 3,
		Win = 4
	}
}
