namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    // The round a restored Derby game stands in: the horse selector (one step in the server's history) or
    // the picker after it. Values chosen: no file of the first commit gives them.
    public enum RoundType
    {
        Selector = 0,
        Picker = 1
    }
}
