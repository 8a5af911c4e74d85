/*
 * Bonus operations; UserBonusDataRegistrar pairs each one with a bonus key to register a data
 * type.
 */
namespace BRITEVEX.UserBonuses.API.Model
{
    public enum Operation
    {
        Receive,
        GiveUpBonus,
        TryUseBonus,
        Claim,
        Change
    }
}
