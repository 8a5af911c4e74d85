/*
 * Error is listed first, so a default value of this type reads as Error.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    public enum ScatterPopupResultType
    {
        Error, BonusGame, RegularFreespins, WildReelsFreespins
    }
}
