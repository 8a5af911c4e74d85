/*
 * Mini-game win reply from GetSpinMiniGameWin: possible wins, scatter features, user status,
 * trigger results, and free-spin and progressive outcomes.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreSpinMiniGameWinResponse : IGameResponse
    {
        public double[] possibleWins;
        public NreScatterFeature[] fatures;
        public NreUserStatus userStatus;
        public NreFeaturesTrigger[] miniGameResult;
        public NreFeatureState[] FeatureStates;

        public double bonusWinSum;
        public string winType;
        public bool bonusGameWon;
        public int winFreeSpinsCount;
        public int winFreeSpinsMultiplier;
        public double progressivePrizePool;
        public double progressiveMultiplier;
        public int totalFreeSpinCount;
        public int freeSpinModeId;
        public int choose;
        public string[] winTypes;
        public double initialFreeSpinsAmount;
        /// <summary>
        /// Always an empty GameResponseDto, because this reply holds no spin result to copy bet
        /// info from.
        /// </summary>
        public GameResponseDto GameResponseDto => new GameResponseDto();
    }
}
