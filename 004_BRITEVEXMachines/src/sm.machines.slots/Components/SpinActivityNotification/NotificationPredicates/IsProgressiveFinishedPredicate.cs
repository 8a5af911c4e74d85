/*
 * Decides whether a spin response shows a finished progressive. Evaluate returns true as soon as
 * any of four checks passes, in this order: a grand-jackpot win among feature triggers targeting
 * the progressive feature, a progressive-bonus checkpoint trigger for the user, an active
 * progressive state that reached its size or hit a listed checkpoint, or the flag already set in
 * the activity data. Each check on the response returns false when its collection is null.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.SpinActivityNotification.CustomEventsHandling;
using BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates.Contract;

namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.NotificationPredicates
{
    public class IsProgressiveFinishedPredicate : ISpinActivityEvaluatorPredicate
    {
        /// <summary>
        /// Win types treated as checkpoints; adding a type here extends the checkpoint check.
        /// </summary>
        private static readonly FeaturesType[] CheckpointTypes = {
            FeaturesType.ProgressiveBonusAccrual 
        };

        /// <summary>
        /// Fixed win-type names, matched exactly and case-sensitively against the checkpoints of
        /// active progressive states.
        /// </summary>
        private static readonly string[] OldCheckpointWinTypes = {
            "PROGRESSIVE_DRAGON_2500",
            "PROGRESSIVE_TIGER_2500",
            "PROGRESSIVE_SNAKE_0005",
            "PROGRESSIVE_HORSE_0005",
            "PROGRESSIVE_GOAT_0005",
            "PROGRESSIVE_PANDA_0005",
            "PROGRESSIVE_BERRY_0005",
            "PROGRESSIVE_BANANA_0005",
            "PROGRESSIVE_WATERMELON_0005",
            "PROGRESSIVE_PLUM_0005",
            "PROGRESSIVE_LEMON_0005"
        };

        public bool Evaluate(SpinResponseEx currentResponse, SpinActivityDto spinActivityDto)
        {
            return CheckProgressiveFinishedFromFeatureMessages(currentResponse) || 
                   CheckProgressiveWonCheckpointFromFeatureMessages(currentResponse) || 
                   CheckProgressiveFinishedFromProgressiveStates(currentResponse) ||
                   spinActivityDto.IsProgressiveFinished;
        }

        private static bool CheckProgressiveFinishedFromFeatureMessages(SpinResponseEx currentResponse)
        {
            if (currentResponse.FeaturesTrigger == null)
            {
                return false;
            }
            
            return currentResponse.FeaturesTrigger
                .Where(trigger => trigger.TargetType == "PROGRESSIVE_FEATURE")
                .ByWinType(FeaturesType.GrandJackpot).Any();
        }
        
        private static bool CheckProgressiveWonCheckpointFromFeatureMessages(SpinResponseEx currentResponse)
        {
            if (currentResponse.FeaturesTrigger == null)
            {
                return false;
            }
            
            // Triggers from the progressive feature that target the user with a progressive-bonus
            // win are mapped to the triggers whose trigger type equals their win type. The result
            // is materialized once so each checkpoint type can scan the array.
            var checkpointsMessages = currentResponse.FeaturesTrigger
                .Where(trigger => trigger.TriggerType == "PROGRESSIVE_FEATURE")
                .ByTargetType("USER")
                .ByWinType(FeaturesType.ProgressiveBonus)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(currentResponse.FeaturesTrigger)
                .ToArray();
            
            return CheckpointTypes.Any(c => checkpointsMessages.ByWinType(c).Any());
        }

        private static bool CheckProgressiveFinishedFromProgressiveStates(SpinResponseEx currentResponse)
        {
            if (currentResponse.ProgressiveStates == null)
            {
                return false;
            }

            // && binds tighter than ||, so a state with null checkpoints still passes when its
            // current progress equals its size, for example 100 of 100.
            return currentResponse.ProgressiveStates
                .Where(s => s.isActive)
                .Any(s => 
                    s.checkpoints != null && s.checkpoints.Any(c => OldCheckpointWinTypes.Contains(c.winType)) ||
                    s.currentProgress == s.progressiveSize);
        }
    }
}
