namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    internal enum MessageState
    {
        // values chosen: no file of the sources gives them
        None = 0,
        Delay = 1,
        Showing = 2,
        ToShow = 3,
        Replay = 10
    }
}
