/*
 * What a component sends when selected; Index is the default when none is set.
 */
namespace MinigameEngine.Infrastructure.Enums
{
    public enum SendType
    {
        Index,
        Count,
        AcceptAnswer,
        ClosePopup,
        Skip,
        FinishGame
    }
}
