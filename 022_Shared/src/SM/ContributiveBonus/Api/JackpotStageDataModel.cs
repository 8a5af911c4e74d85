/*
 * Keeps a current and an updated stage snapshot plus a stage reward. Set resets both snapshots,
 * Update replaces only the updated one, and IsStageModelChanged compares the two.
 */
namespace SM.ContributiveBonus.Api
{
    public class JackpotStageDataModel
    {
        public JackpotStageData CurrentData { get; private set; }
        public JackpotStageData UpdatedData { get; private set; }
        public double StageReward { get; private set; }

        /// <summary>
        /// Compares values, not references. It is false when there is no update or when all three
        /// fields match exactly. For example, if current is null and an update is set, it is true,
        /// and progress 0.5 against 0.5000001 also counts as a change.
        /// </summary>
        public bool IsStageModelChanged =>
            UpdatedData != null && (CurrentData == null
                                    || UpdatedData.Level != CurrentData.Level
                                    || UpdatedData.Progress != CurrentData.Progress
                                    || UpdatedData.NextStageReward != CurrentData.NextStageReward);

        /// <summary>
        /// Both properties then refer to the same object, so IsStageModelChanged is false right
        /// after this call, including when data is null.
        /// </summary>
        public void SetJackpotStageData(JackpotStageData data)
        {
            CurrentData = data;
            UpdatedData = data;
        }

        public void UpdateJackpotStageData(JackpotStageData data)
        {
            UpdatedData = data;
        }

        public void SetJackpotStageReward(double reward)
        {
            StageReward = reward;
        }
    }
}
