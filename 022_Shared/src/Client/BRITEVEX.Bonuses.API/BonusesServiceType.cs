/*
 * Bonus service kinds; Legacy is zero and so the default.
 */
namespace BRITEVEX.Bonuses.API
{
    public enum BonusesServiceType
    {
		Legacy = 0,
		TimeBonuses = 1
	}
}
