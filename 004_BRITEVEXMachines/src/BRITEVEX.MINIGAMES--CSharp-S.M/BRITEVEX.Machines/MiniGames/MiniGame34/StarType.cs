/*
 * Two star kinds: one for picks, one for free spins.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public enum StarType
    {
        Picks,
        FreeSpins
    }
}
