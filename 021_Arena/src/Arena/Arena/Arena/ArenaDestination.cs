namespace BRITEVEX.Arena.Arena.Arena
{
	public enum ArenaDestination
	{
		Lobby,
		FreeSpins,
		TournamentDate,
		TournamentChess,
		TournamentTournaments
	}
}
