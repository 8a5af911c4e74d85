namespace SM.ContributiveBonus.Api
{
    // A jackpot stage's level, the progress made in it and the reward the next stage pays.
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
