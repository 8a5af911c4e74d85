/*
 * Shield outcomes; Used is zero, so the default is Used, not Unknown.
 */
namespace BRITEVEX.BoardGame.API.Enum
{
    public enum ShieldStatus
    {
        Used,
        Wasted,
        NoShield,
        Unknown
    }
}
