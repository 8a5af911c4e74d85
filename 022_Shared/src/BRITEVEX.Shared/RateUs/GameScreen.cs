namespace BRITEVEX.Shared.RateUs
{
	public enum GameScreen
	{
		// values chosen: no file of the first commit gives them
		Lobby = 1,
		Slot = 2,
	}
}
