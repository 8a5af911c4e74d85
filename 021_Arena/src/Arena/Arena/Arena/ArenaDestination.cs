/*
 * Lobby, Tournaments, History and Information are aliases sharing the values of Default,
 * TournamentDate, TournamentChess and TournamentTournaments.
 */
namespace BRITEVEX.Arena.Arena.Arena
{
    public enum ArenaDestination
    {
        Default,
        FreeSpins,
        TournamentDate,
        TournamentChess,
        TournamentTournaments,
        Lobby = Default,
        Tournaments = TournamentDate,
        History = TournamentChess,
        Information = TournamentTournaments,
    }
}
