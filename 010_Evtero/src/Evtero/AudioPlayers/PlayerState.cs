namespace Evtero.AudioPlayers
{
    /// <summary>
    /// Playback states. Each alias below shares the value of one of the four main members; for
    /// example, Initial equals Stopped.
    /// </summary>
    public enum PlayerState
    {
        Stopped,
        Playing,
        Paused,
        Disposed,

        Stop = Stopped,
        Play = Playing,
        Pause = Paused,
        Destroyed = Disposed,
        Initial = Stopped
    }
}
