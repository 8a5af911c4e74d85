namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>How a round is shown: a full scene of its own, or a popup over the previous round; a Cinematic
    /// is an intro scene played before the game round (the bonus preloader loads it with the round after it).</summary>
    public enum RoundType
    {
        Full,
        Popup,
        Cinematic
    }
}
