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
        // The tournament popup's tabs as Tournamania's DataExtensions.GetTab names the destinations (in the order a later
        // version gives them: Tournamania, TournamaniaHistory, TournamaniaInfoAvatars).
        Tournaments = TournamentDate,
        History = TournamentChess,
        Information = TournamentTournaments,
    }
}
