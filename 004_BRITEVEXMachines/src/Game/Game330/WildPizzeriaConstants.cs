/*
 * Sticky wild settings: its icon id, its fly and stick-on durations, and the stick-on animation
 * name.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal static class WildPizzeriaConstants
    {
        public static int StickyWildId = 21;
        public static float WildFlyDuration = 750;
        public static float WildStickOnDuration = 850;
        public static FastString WildAnimationName = "stick_on";
    }
}
