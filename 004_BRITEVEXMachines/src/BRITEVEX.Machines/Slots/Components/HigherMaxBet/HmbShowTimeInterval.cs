/*
 * Holds two interval constants. AutospinTime is a quarter of RegularTime.
 */
namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public static class HmbShowTimeInterval
    {
        public const int RegularTime = 20000;
        public const int AutospinTime = 5000;
    }
}
