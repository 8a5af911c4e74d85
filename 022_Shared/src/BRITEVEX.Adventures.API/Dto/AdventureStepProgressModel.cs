/*
 * Flattened progress for one step rule: the rule id, the achieved flag, progress against target,
 * and the machine id. Empty is a shared instance with all zeros and not achieved.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public class AdventureStepProgressModel
    {
        public static readonly AdventureStepProgressModel Empty = new AdventureStepProgressModel(0, false, 0, 0, 0);
        public long RuleId;
        public bool GoalAchieved;
        public double Progress;
        public double Target;
        public long MachineId;

        /// <summary>
        /// The argument order puts goalAchieved second, before progress and target, which differs
        /// from the field order.
        /// </summary>
        public AdventureStepProgressModel(long ruleId, bool goalAchieved, double progress, double target,
            long machineId)
        {
            RuleId = ruleId;
            Progress = progress;
            Target = target;
            GoalAchieved = goalAchieved;
            MachineId = machineId;
        }
    }
}
