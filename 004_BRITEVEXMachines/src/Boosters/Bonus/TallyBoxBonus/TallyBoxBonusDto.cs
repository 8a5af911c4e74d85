/*
 * Holds one snapshot of tally box bonus data: the current step, the initial and current win
 * amounts, starting tally box values keyed by int, and coin data. The bonus game state is passed
 * on to BonusDtoBase.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusDto : BonusDtoBase
    {
        #region constructor

        public TallyBoxBonusDto(int tallyBoxCurrentStep,
            double initialWinAmount, double winAmount,
            Dictionary<int, int> tallyBoxInitialValues,
            TallyBoxBonusCoinsDto coinsDto,
            BonusGameState bonusGameState)
            : base(bonusGameState)
        {
            CoinsDto = coinsDto;
            InitialWinAmount = initialWinAmount;
            TallyBoxCurrentStep = tallyBoxCurrentStep;
            TallyBoxInitialValues = tallyBoxInitialValues;
            WinAmount = winAmount;
        }

        #endregion

        #region public properties

        public readonly TallyBoxBonusCoinsDto CoinsDto;

        public readonly double InitialWinAmount;

        public readonly int TallyBoxCurrentStep;

        /// <summary>
        /// readonly only stops the field from being reassigned. The dictionary given to the
        /// constructor is the same instance, so later changes made through the caller's reference
        /// also show here.
        /// </summary>
        public readonly Dictionary<int, int> TallyBoxInitialValues;

        public readonly double WinAmount;

        #endregion
    }
}
