namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>How a round is shown: a full scene of its own, or a popup over the previous round; a Cinematic
    /// is an intro scene played before the game round (the bonus preloader loads it with the round after it).</summary>
    public enum RoundType
    {
        Full,
        Popup,
        Cinematic,

        // The round types the older games' xml names (Round parses the type by name): MiniGame256 and
        // MiniGame50's Richie round are Normal, Fonzie's lose/win videos Video and its board View.
        // Values chosen: no file of the first commit gives them.
        Normal,
        Video,
        View,

        // A free round before the game's own round (the newer bonus preloader loads both scenes when the first is Free).
        // Value chosen: no file of the first commit gives it.
        Free
    }
}
