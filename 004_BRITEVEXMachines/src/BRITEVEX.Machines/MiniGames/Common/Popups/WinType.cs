namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	/// <summary>Which page the finish popup of a mini game shows ("small_win" or "big_win"; None keeps the scene's own).</summary>
	public enum WinType
	{
		None,
		SmallWin,
		BigWin
	}
}
