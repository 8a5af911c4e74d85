/*
 * Holds the state of one level rush challenge and derives the level range that the info view
 * shows. The constructor stores its inputs and then computes ViewLevels from Levels, so Levels
 * must not be null. Empty is a shared placeholder with an empty id, all-zero levels, no progress
 * or rewards, and a timeout of -1.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model;

namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushModel
    {
        private const int LevelsOnOnePage = 6;
        public static readonly LevelRushModel Empty = new LevelRushModel(string.Empty, new LevelRushLevelsModel(0, 0, 0), null, 0, null, -1);

        public readonly string ChallengeId;
        public readonly LevelRushLevelsModel Levels;
        public readonly LevelRushProgressModel Progress;
        public readonly double ExpirationSec;
        public readonly Dictionary<int, LevelRushRewardsModel> LevelRewards;
        public readonly LevelRushLevelsModel ViewLevels;
        public readonly int AutoCloseTimeOut;
        public LevelRushInfoPopupState LevelRushInfoPopupState;

        public LevelRushModel(string challengeId, LevelRushLevelsModel levels, LevelRushProgressModel progress, double expirationSec, Dictionary<int, LevelRushRewardsModel> rewards, int autoCloseTimeOut)
        {
            ChallengeId = challengeId;
            Levels = levels;
            Progress = progress;
            ExpirationSec = expirationSec;
            LevelRewards = rewards;

            ViewLevels = GetInfoLevelsModel();
            AutoCloseTimeOut = autoCloseTimeOut;
        }

        /// <summary>
        /// True when the view range spans more than six levels; a span of exactly six still fits on
        /// one page.
        /// </summary>
        public bool ShouldShowTwoInfoPages => ViewLevels.FinishLevel - ViewLevels.StartLevel > LevelsOnOnePage;

        /// <summary>
        /// The rewards dictionary must hold an entry for the finish level, or the indexer throws.
        /// </summary>
        public Dictionary<SkuId, LevelRushRewardDataModel> GetFinishRewards() => LevelRewards[Levels.FinishLevel].Rewards;
        private LevelRushLevelsModel GetInfoLevelsModel()
        {
            if (Levels.FinishLevel - Levels.StartLevel < LevelsOnOnePage)
            {
                return Levels;
            }

            //if last page
            if (Levels.CurrentLevel >= Levels.FinishLevel - LevelsOnOnePage)
            {
                return new LevelRushLevelsModel(Levels.FinishLevel - LevelsOnOnePage, Levels.CurrentLevel, Levels.FinishLevel);
            }

            return Levels;
        }
    }
}
