/*
 * Names the MiniGame341 coin kinds; value is an alias of Dollar, so both names hold 0 and compare
 * equal.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public enum BonusGameCoinType
    {
        Dollar = 0,
        value = Dollar,
        Multiplier = 1,
        Coin = 2
    }
}
