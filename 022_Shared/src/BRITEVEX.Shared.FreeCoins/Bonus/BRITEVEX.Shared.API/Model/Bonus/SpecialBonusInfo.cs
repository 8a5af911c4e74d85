namespace BRITEVEX.Shared.API.Bonus
{
    public class SpecialBonusInfo
    {
        public int specialBonusCounter;

        public int timeToNextBonus;

        public int timeToLottoBonus;

        public int timeToDisableLottoBonus;

        public bool lottoActive;

        // Whether the player paid lately (the newer BRITEVEX.Bonuses SpecialBonusInfo's field of the same answer)
        public bool recentPayer;
    }
}
