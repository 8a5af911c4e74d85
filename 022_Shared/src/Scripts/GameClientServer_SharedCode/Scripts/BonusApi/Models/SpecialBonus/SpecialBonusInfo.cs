/*
 * Special bonus state: counter, timers, lotto and dice flags, and nested mini-game data.
 * DiceMiniGame uses the same field names as the spin reply built in FakeStarDiceBonusApi.
 */
namespace BRITEVEX.Bonuses.API.Models.SpecialBonus
{
    public class SpecialBonusInfo
    {
        /// <summary>
        /// One shared default instance; since its fields are public and writable, a change made
        /// through one reference is seen by all of them.
        /// </summary>
        public static readonly SpecialBonusInfo Empty = new SpecialBonusInfo();

        public int specialBonusCounter;
        public int timeToNextBonus;
        public bool recentPayer;
        public int timeToLottoBonus;
        public int timeToDisableLottoBonus;
        public bool lottoActive;
        public bool diceActive;
        public MiniGames minigames;
        public int errorCode;
    }

    public class MiniGames
    {
        public DiceMiniGame dice;
    }

    public class DiceMiniGame
    {
        public int winIndex;
        public double winMultiplier;
        public double jokerMultiplier;
        public double baseAmount;
        public double totalAmount;
    }
}
