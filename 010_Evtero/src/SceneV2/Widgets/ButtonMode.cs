namespace Evtero.SceneV2.Widgets
{
    /// <summary>Whether a pressed button keeps the touch when it moves outside (Default) or loses it (LostWhenOutSide).</summary>
    public enum ButtonMode
    {
        Default,
        LostWhenOutSide
    }
}
