namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    public enum WinType
    {
        // values chosen: no file of the sources gives them
        Creature = 0,
        Lightning = 1,
        Multiplier = 2
    }
}
