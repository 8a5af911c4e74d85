/*
 * Carries the state needed to restore an interrupted tally box bonus: the coins that stay, the
 * starting win amount, initial values per tally box and per-box coin states, plus the base class's
 * game state.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusRestoreDto : BonusDtoBase
    {
        /// <summary>
        /// readonly fixes only the references; the lists and dictionary passed in are stored as
        /// given and can still be changed.
        /// </summary>
        public readonly List<TallyBoxBonusRestoringTallyBoxValue> TallyBoxCoins;
        public readonly Dictionary<int, int> TallyBoxInitialValues;
        public readonly double InitialWinAmount;
        public readonly List<TallyBoxBonusCoinState> StayCoins;

        public TallyBoxBonusRestoreDto(
            List<TallyBoxBonusCoinState> stayCoins,
            double initialWinAmount,
            Dictionary<int, int> tallyBoxInitialValues,
            List<TallyBoxBonusRestoringTallyBoxValue> tallyBoxCoins,
            BonusGameState bonusGameState)
        : base(bonusGameState)
        {
            TallyBoxCoins = tallyBoxCoins;
            TallyBoxInitialValues = tallyBoxInitialValues;
            InitialWinAmount = initialWinAmount;
            StayCoins = stayCoins;
        }
    }
}
