namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>How a round is shown: a full scene of its own, or a popup over the previous round.</summary>
    public enum RoundType
    {
        Full,
        Popup
    }
}
