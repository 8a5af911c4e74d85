/*
 * Hourly-bonus state: counter, timers for the next bonus and the lotto, and flags.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    public class SpecialBonusInfo
    {
        public int specialBonusCounter;

        public int timeToNextBonus;

        public int timeToLottoBonus;

        public int timeToDisableLottoBonus;

        public bool lottoActive;

        public bool recentPayer;
    }
}
