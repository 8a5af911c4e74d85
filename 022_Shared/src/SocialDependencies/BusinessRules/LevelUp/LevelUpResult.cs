namespace BRITEVEX.Shared.LevelUp
{
    public enum LevelUpResult
    {
        Close,

        CloseAndShare,
    }
}
