namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public enum WinType
    {
        // values chosen: no file of the first commit gives them
        None,
        Cash,
        Pizza,
        Mouse
    }
}
