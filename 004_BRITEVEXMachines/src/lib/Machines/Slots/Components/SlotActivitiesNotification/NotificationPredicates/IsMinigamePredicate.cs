/*
 * Counts the mini-game sources in the current spin and reports an active mini-game while that
 * count exceeds the number the model has seen finish.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class IsMinigamePredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            // The count sums three terms: every feature trigger aimed at "USER" with the FreeSpin
            // win type, plus 1 for a scatter of one of the three listed kinds, plus 1 for a
            // matching progressive checkpoint. For example, two such triggers and a MINI_GAME
            // scatter give 3, so three minigame-ended events are needed before this predicate
            // returns false.
            var countOfActiveMinigamesBonusSurprises =
                    (slotContext.CurrentResponse
                        .FeaturesTrigger
                        .ByTargetType("USER")
                        .ByWinType(FeaturesType.FreeSpin)
                        .Count()) +
                    ((slotContext.CurrentResponse.IsScatter &&
                      (slotContext.CurrentResponse.ScatterType == "MINI_GAME" ||
                       slotContext.CurrentResponse.ScatterType == "PAYING" ||
                       slotContext.CurrentResponse.ScatterType == "PAYING_WITHOUT_CHOOSE"))
                        ? 1
                        : 0) +
                    (new IsSuitableConditionsFromProgressiveStatesEvaluator(slotContext.CurrentResponse,
                        checkpoint =>
                            checkpoint.winType == "START_MINI_GAME" ||
                            checkpoint.winType == "START_MINI_GAME_AND_COLLECT_COINS_PRIZE_POOL").Evaluate()
                        ? 1
                        : 0);

            return countOfActiveMinigamesBonusSurprises > slotActivitiesModelDto.MiniGamesFinishedCount;
        }
    }
}
