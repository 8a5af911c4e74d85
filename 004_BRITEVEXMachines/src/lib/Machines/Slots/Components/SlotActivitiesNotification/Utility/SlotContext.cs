/*
 * Bundles the current and previous spin responses from the request state, so each predicate
 * receives them as a single argument set once at construction.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility
{
    public class SlotContext
    {
        public readonly SpinResponseEx CurrentResponse;
        public readonly SpinResponseEx PreviousResponse;

        public SlotContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            CurrentResponse = currentResponse;
            PreviousResponse = previousResponse;
        }
    }
}
