/*
 * Band kinds stored as a byte; only Band60S, with the value 0, exists.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public enum BandType : byte
    {
        Band60S = 0
    }
}
