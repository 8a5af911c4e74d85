namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    // values chosen: no file of the sources gives them
    public enum RoundType
    {
        Selector = 0,
        Picker = 1
    }
}
