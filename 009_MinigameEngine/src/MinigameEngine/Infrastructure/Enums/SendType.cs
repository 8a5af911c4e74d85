namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>What a component's pick sends to the server: the picked index, the count of picks, or a command.</summary>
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
