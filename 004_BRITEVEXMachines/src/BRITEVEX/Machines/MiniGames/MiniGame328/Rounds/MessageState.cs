namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    /// <summary>Where the panel's hint message stands. ToShow and Replay are also the seconds the panel waits
    /// before it shows the message (first time, and again after it played): Panel adds (int)state to the clock.</summary>
    internal enum MessageState
    {
        // values chosen: no file of the first commit gives them
        None = 0,
        Delay = 1,
        Showing = 2,
        ToShow = 3,
        Replay = 10
    }
}
