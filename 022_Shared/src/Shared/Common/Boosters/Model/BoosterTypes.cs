/*
 * Booster types with fixed ids 26 and 27.
 */
namespace BRITEVEX.Shared.Boosters.Models
{
    public enum BoosterTypes
    {
        WhiteWedgeBonanza = 26,
        LevelBlast = 27,
    }
}
