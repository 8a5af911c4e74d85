/*
 * Reports a feature jackpot whenever the response's Features.Jackpot carries a non-null TokenId.
 * The activity DTO is ignored.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates
{
    using CustomEventsHandling;
    using Networking.Model;
    using NotificationPredicates.Contract;

    public class IsFeatureJackpotPredicate : ISpinActivityEvaluatorPredicate
    {
        public bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto)
        {
            return currentResponse.Features.Jackpot.TokenId != null;
        }
    }
}
