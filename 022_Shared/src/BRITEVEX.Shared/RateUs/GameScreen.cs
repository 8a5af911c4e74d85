namespace BRITEVEX.Shared.RateUs
{
	// The screen a rate-us dialog is shown on, as its dialog events report it (RateUsAfterBigWinPopup: after a big win, in the slot).
	public enum GameScreen
	{
		// values chosen: no file of the first commit gives them
		Lobby = 1,
		Slot = 2,
	}
}
