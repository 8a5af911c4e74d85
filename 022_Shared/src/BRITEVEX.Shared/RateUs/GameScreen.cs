namespace BRITEVEX.Shared.RateUs
{
	public enum GameScreen
	{
		// values chosen: no file of the sources gives them
		Lobby = 1,
		Slot = 2,
	}
}
