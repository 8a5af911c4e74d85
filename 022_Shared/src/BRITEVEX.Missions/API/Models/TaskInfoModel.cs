/*
 * Extends TaskInfo with mutable goal, threshold, line, row, spins and asset-key fields, plus a
 * rule progress model.
 */
using Psf.Missions.Models.Milestones;

namespace BRITEVEX.Missions.API.Models
{
    public class TaskInfoModel : TaskInfo
    {
        public RuleProgressModel ProgressModel;
        public double GoalValue;
        public double Threshold;
        public double Line;
        public double Row;
        public double Spins;
        public string AssetKey;

        /// <summary>
        /// Placeholder whose ProgressModel is RuleProgressModel.Empty rather than null.
        /// </summary>
        public static readonly TaskInfoModel Empty = new TaskInfoModel { ProgressModel = RuleProgressModel.Empty };
    }
}
