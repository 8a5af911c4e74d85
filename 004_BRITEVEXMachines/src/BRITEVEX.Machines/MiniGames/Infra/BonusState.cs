namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// State of a bonus game as the server's response tells it (see ResponseExtensions.GetState): Open while
	/// picks remain, Closed when over, Restored when an interrupted game is brought back; Intro before the first pick.
	/// </summary>
	public enum BonusState
	{
		Open,
		Closed,
		Restored,
		Intro
	}
}
