/*
 * Flags a spin response as a bonus when its Bonus flag is set, its SurpriseType equals 2, or a
 * USER-targeted feature trigger has the Bonus win type.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates
{
    using System.Linq;
    using CustomEventsHandling;
    using GameNRE.Model;
    using Networking.Model;
    using NotificationPredicates.Contract;

    public class IsBonusPredicate : ISpinActivityEvaluatorPredicate
    {
        public bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto)
        {
            return currentResponse.Bonus || currentResponse.SurpriseType == 2 || currentResponse.FeaturesTrigger.ByTargetType("USER").ByWinType(FeaturesType.Bonus).Any();
        }
    }
}
