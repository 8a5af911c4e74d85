/*
 * Level-up outcomes with only Close 0 and CloseAndShare 1; the six other names alias one of them.
 */
namespace BRITEVEX.Shared.LevelUp
{
    public enum LevelUpResult
    {
        Close,

        CloseAndShare,

        Closed = Close,
        None = Close,
        CollectWithoutShare = Close,
        Share = CloseAndShare,
        Facebook = CloseAndShare,
        CollectWithShare = CloseAndShare,
    }
}
