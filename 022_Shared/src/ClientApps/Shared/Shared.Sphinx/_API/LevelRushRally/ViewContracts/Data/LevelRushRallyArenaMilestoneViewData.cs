/*
 * Read-only data for one arena milestone entry. It holds an icon asset and display strings for the
 * balls count, the maximum win, the podium index, the next podium index and the reward. It also
 * holds the ShowBallinkoPointer, Enabled and ShowMaxCoinsPrize flags and a PodiumType. The
 * constructor's parameter order differs from the property order, so passing arguments by name
 * avoids mixing up the many string parameters.
 */
using BRITEVEX.LevelRushRally.API.DynamicAssets;

namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public class LevelRushRallyArenaMilestoneViewData
    {
        public LevelRushRallyArenaMilestoneViewData(IAssetInfo iconAsset, string ballsCountStr, string maxWinStr, bool showBallinkoPointer, bool enabled, string podiumIndexStr, PodiumType podiumType, bool showMaxCoinsPrize, string nextPodiumIndexStr, string reward)
        {
            NextPodiumIndexStr = nextPodiumIndexStr;
            IconAsset = iconAsset;
            BallsCountStr = ballsCountStr;
            MaxWinStr = maxWinStr;
            ShowBallinkoPointer = showBallinkoPointer;
            Enabled = enabled;
            PodiumIndexStr = podiumIndexStr;
            PodiumType = podiumType;
            ShowMaxCoinsPrize = showMaxCoinsPrize;
            Reward = reward;
        }

        public IAssetInfo IconAsset { get; }
        public string BallsCountStr { get; }
        public string MaxWinStr { get; }
        public bool ShowBallinkoPointer { get; }
        public bool Enabled { get; }
        public string PodiumIndexStr { get; }
        public string NextPodiumIndexStr { get; }
        public PodiumType PodiumType { get; }
        public bool ShowMaxCoinsPrize { get; }
        public string Reward { get; }
    }
}
