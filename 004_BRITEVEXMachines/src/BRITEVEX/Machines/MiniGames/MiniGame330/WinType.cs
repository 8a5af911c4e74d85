namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public enum WinType
    {
        // values chosen: no file of the sources gives them
        None,
        Cash,
        Pizza,
        Mouse
    }
}
