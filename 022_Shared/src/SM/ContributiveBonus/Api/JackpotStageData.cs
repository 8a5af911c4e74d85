/*
 * Immutable snapshot of a stage level, progress and next-stage reward. JackpotStageDataModel
 * compares these three values field by field.
 */
namespace SM.ContributiveBonus.Api
{
    public class JackpotStageData
    {
        public JackpotStageData(int level, double progress, double nextStageReward)
        {
            Level = level;
            Progress = progress;
            NextStageReward = nextStageReward;
        }

        public int Level { get; }
        public double Progress { get; }
        public double NextStageReward { get; }
    }
}
