namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public enum WinType
    {
        // values chosen: no file of the sources gives them
        Win,
        Picks
    }
}
