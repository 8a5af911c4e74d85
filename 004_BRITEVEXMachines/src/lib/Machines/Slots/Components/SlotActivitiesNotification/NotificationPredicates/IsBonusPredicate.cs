/*
 * Reports an active bonus when the current spin starts more bonus games than the model has seen
 * finish.
 */
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates
{
    public class IsBonusPredicate : ISlotActivityEvaluatorPredicate
    {
        public bool Evaluate(SlotContext slotContext, SlotActivitiesModelDto slotActivitiesModelDto)
        {
            // Each of the three sources adds at most 1, so the count ranges from 0 to 3; for
            // example, IsBonus plus a START_BONUS_GAME checkpoint gives 2, which stays true after
            // one bonus-ended event and turns false after the second.
            var countOfActiveBonusSurprises =
                    (slotContext.CurrentResponse.IsBonus ? 1 : 0) +
                    (slotContext.CurrentResponse.SurpriseType == 2 ? 1 : 0) +
                    (new IsSuitableConditionsFromProgressiveStatesEvaluator(slotContext.CurrentResponse,
                        checkpoint =>
                            checkpoint.winType == "START_BONUS_GAME" ||
                            checkpoint.winType == "START_BONUS_GAME_WITH_PRIZE_POOL").Evaluate()
                        ? 1
                        : 0);

            return countOfActiveBonusSurprises > slotActivitiesModelDto.BonusGamesFinishedCount;
        }
    }
}
