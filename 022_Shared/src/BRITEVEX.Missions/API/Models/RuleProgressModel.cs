/*
 * Immutable snapshot of one rule's progress: its id, current progress, spins amount, completion
 * flag and lane id, all fixed at construction.
 */
namespace BRITEVEX.Missions.API.Models
{
    public class RuleProgressModel
    {
        /// <summary>
        /// Shared placeholder with empty-string ids, zero progress and spins, and not complete.
        /// </summary>
        public static readonly RuleProgressModel Empty = new RuleProgressModel(string.Empty, 0, 0, false, string.Empty);

        public readonly string RuleId;
        public readonly double CurrentProgress;
        public readonly double SpinsAmount;
        public readonly bool IsComplete;
        public readonly string LaneId;

        public RuleProgressModel(string ruleId, double currentProgress, double spinsAmount, bool isComplete, string laneId)
        {
            RuleId = ruleId;
            CurrentProgress = currentProgress;
            SpinsAmount = spinsAmount;
            IsComplete = isComplete;
            LaneId = laneId;
        }

    }
}
