/*
 * Start-game reply: line count, features, reel sets, pay table, user state, client config and
 * configs, plus the last spin result that bet info is read from.
 */
using BRITEVEX.GameNRE.Model.NreClientConfig;

namespace BRITEVEX.GameNRE.Model
{
    public class NreStartGameResponse : IGameResponse
    {
        public int linesCount;
        public NreGameFeature[] gameFeatures;
        public int[][] reelsToSpin;
        public int[][] freeSpinsReelsToSpin;
        public NreSpinResult lastSpinResult;
        public NrePayTable[] payTable;
        public NreUserStatus userStatus;
        public NreUserLevel userLevel;
        public bool bonusGameCompleted;
        public NreScatterBucksFeatureData scatterBucksFeatureData;
        public NreStartGameClientConfig clientConfig;
        public NreStartGameConfig[] configs;
        public NreServiceInfo serviceInfo;
        public double? experienceMultiplier;
        public bool isReplayBonusDrop;

        /// <summary>
        /// A null lastSpinResult yields default bet info; otherwise a new dto is built from it on
        /// each read.
        /// </summary>
        public GameResponseDto GameResponseDto => new GameResponseDto(lastSpinResult);
    }
}
