namespace Evtero.AudioPlayers
{
    public enum PlayerState
    {
        Stopped,
        Playing,
        Paused,
        Disposed
    }
}
