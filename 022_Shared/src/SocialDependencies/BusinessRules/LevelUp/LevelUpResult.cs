namespace BRITEVEX.Shared.LevelUp
{
    public enum LevelUpResult
    {
        Close,

        CloseAndShare,

        // the level-up popups' names for these two results
        Closed = Close,
        None = Close,
        CollectWithoutShare = Close,
        Share = CloseAndShare,
        Facebook = CloseAndShare,
        CollectWithShare = CloseAndShare,
    }
}
