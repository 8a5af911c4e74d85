namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    /// <summary>
    /// What a pick of the car race wins: one of the four cars (the server's level amount 1 to 4, each moving its car a
    /// column on), or, for anything else, the multiplier (the siren), which CarsRound calls Bankrupt.
    /// Values chosen: no file of the first commit gives them (the cars' numbers are the server's, as RoundConverter casts them).
    /// </summary>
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
