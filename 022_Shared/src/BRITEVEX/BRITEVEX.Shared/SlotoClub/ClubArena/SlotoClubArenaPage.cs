namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public enum SlotoClubArenaPage
    {
        Unknown,
        Benefits,
        LearnHow,
        Rules
    }
}
