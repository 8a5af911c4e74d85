namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public enum SlotoClubArenaPage
    {
        Unknown,
        Benefits,
        LearnHow,
        Rules,
        // value chosen: no file of the sources gives it. SlotoClubIconController opens the arena on its slots: this
        // version's arena has no page of its own for them, so it opens on its first page (Benefits, the arena's default).
        Slots = Benefits,
        // the names other versions' callers give the arena's first page
        ArenaHome = Benefits,
        Arena = Benefits,
        // the arena's leaderboards and waiting tracker (OpenSlotoArenaUserAction, FeatureIconEventHandlerController).
        // values chosen: no file of the sources gives them
        RaceLeaderboard = 4,
        PointsLeaderboard = 5,
        WaitingTrackerPage = 6,
        // the users' best results page (SlotoClubController opens the arena on it when in the club).
        // value chosen: no file of the sources gives it
        UsersBestResults = 7
    }
}
