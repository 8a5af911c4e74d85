/*
 * Regular is explicitly zero, so it is the default; Fortune is one.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels
{
    public enum FortuneReelMiddleReelMode
    {
        Regular = 0,
        Fortune
    }
}
