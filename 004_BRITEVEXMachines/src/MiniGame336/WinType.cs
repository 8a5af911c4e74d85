namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    public enum WinType
    {
        Normal = 0,
        Picks = -1,
        Multiplier = -2 // value chosen: no file of the sources gives it
    }
}
