namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    // values chosen: no file of the sources gives them
    public enum WinType
    {
        Multiplier = 0,
        Car1 = 1,
        Car2 = 2,
        Car3 = 3,
        Car4 = 4,

        Bankrupt = Multiplier
    }
}
