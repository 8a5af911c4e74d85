namespace MinigameEngine.Infrastructure.Enums
{
    public enum RoundType
    {
        Full,
        Popup,
        Cinematic,

        // values chosen: no file of the sources gives them
        Normal,
        Video,
        View,

        // value chosen: no file of the sources gives it
        Free
    }
}
