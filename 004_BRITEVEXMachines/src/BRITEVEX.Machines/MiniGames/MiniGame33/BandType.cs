namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    /// <summary>
    /// The decade (room) picked in the intro: its number is the intro item's index and names the
    /// round's scene ("round{n}"); the server's NUMBER_OF_ROOM parses into it. 0 is the sixties.
    /// </summary>
    public enum BandType : byte
    {
        Band60S = 0
    }
}
