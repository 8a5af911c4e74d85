namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public enum WinType
    {
        // values chosen: no file of the first commit gives them
        Win,
        Picks
    }
}
