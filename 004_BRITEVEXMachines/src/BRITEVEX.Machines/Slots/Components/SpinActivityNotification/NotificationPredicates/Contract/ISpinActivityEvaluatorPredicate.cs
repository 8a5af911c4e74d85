/*
 * Predicate that decides from the current spin response and a spin activity DTO whether that
 * activity applies.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.SpinActivityNotification.CustomEventsHandling;

namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates.Contract
{
    public interface ISpinActivityEvaluatorPredicate
    {
        bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto);
    }
}
