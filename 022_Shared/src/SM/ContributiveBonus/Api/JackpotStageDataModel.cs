namespace SM.ContributiveBonus.Api
{
    // The jackpot stages a machine publishes to the contributive bonus UI ("UpdateJackpotStagesUI"): the stage data shown
    // (CurrentData), the latest the server sent (UpdatedData) and the reward of the stage just won.
    public class JackpotStageDataModel
    {
        public JackpotStageData CurrentData { get; private set; }
        public JackpotStageData UpdatedData { get; private set; }
        public double StageReward { get; private set; }

        public bool IsStageModelChanged =>
            UpdatedData != null && (CurrentData == null
                                    || UpdatedData.Level != CurrentData.Level
                                    || UpdatedData.Progress != CurrentData.Progress
                                    || UpdatedData.NextStageReward != CurrentData.NextStageReward);

        // The stage data read at start: shown and latest at once.
        public void SetJackpotStageData(JackpotStageData data)
        {
            CurrentData = data;
            UpdatedData = data;
        }

        // A newer stage data from the server, shown once the UI takes it.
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
