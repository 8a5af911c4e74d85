namespace Evtero.AudioPlayers
{
    public enum PlayerState
    {
        Stopped,
        Playing,
        Paused,
        Disposed,

        // the same states under the names other engine versions' callers use
        Stop = Stopped,
        Play = Playing,
        Pause = Paused,
        Destroyed = Disposed,
        // a player not started yet (LastIconInRowAnticipationActionSource adds and plays its sound only then): it starts stopped
        Initial = Stopped
    }
}
