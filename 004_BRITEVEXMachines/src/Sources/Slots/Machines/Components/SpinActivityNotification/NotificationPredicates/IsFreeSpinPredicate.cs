/*
 * Reports the free-spin activity from Spin.NextSpinWillBeFreeSpin, so it describes whether the
 * following spin is free, not the current one. The DTO is unused.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates
{
    using CustomEventsHandling;
    using Networking.Model;
    using NotificationPredicates.Contract;

    public class IsFreeSpinPredicate : ISpinActivityEvaluatorPredicate
    {
        public bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto)
        {
            return currentResponse.Spin.NextSpinWillBeFreeSpin;
        }
    }
}
