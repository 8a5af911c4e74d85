/*
 * Coins animation style for bonus collection: regular or SlotoClub.
 */
namespace BRITEVEX.Arena.Panels.Bonus.Coins
{
    public enum BonusCoinsAnimationType
    {
        Regular,
        SlotoClub
    }
}
