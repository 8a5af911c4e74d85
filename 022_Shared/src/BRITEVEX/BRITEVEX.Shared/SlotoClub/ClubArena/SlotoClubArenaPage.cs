/*
 * Pages of the club arena, numbered 0 to 7.
 */
namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public enum SlotoClubArenaPage
    {
        Unknown,
        Benefits,
        LearnHow,
        Rules,
        // value chosen
        Slots = Benefits,
        ArenaHome = Benefits,
        Arena = Benefits,
        // values chosen
        RaceLeaderboard = 4,
        PointsLeaderboard = 5,
        WaitingTrackerPage = 6,
        // value chosen
        UsersBestResults = 7
    }
}
