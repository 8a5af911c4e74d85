namespace SYDENOR.Common.Analytics.API.Actions
{
    /// <summary>
    /// The analytics actions of the Ace mini game's view. AceGameView imports it statically; nothing it reports takes a
    /// member of it yet, so it holds none.
    /// </summary>
    public static class AceMiniGameViewAction
    {
    }
}
