/*
 * Bundles one snapshot of coin data for the tally box bonus: two lists of coin states, a current
 * and an optional previous tally value, an int-to-int map, and an optional list of initial coin
 * states. The fields are readonly, but the constructor stores the lists and the dictionary by
 * reference. A caller that changes those collections after construction therefore changes what
 * this object exposes.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    /// <summary>
    /// Information about Coins in Tally Bonus Box.
    /// </summary>
    internal class TallyBoxBonusCoinsDto
    {
        public readonly TallyBoxBonusTallyBoxValue PreviousTallyBoxCoinsCount;
        public readonly TallyBoxBonusTallyBoxValue TallyBoxCoinsCount;
        public readonly List<TallyBoxBonusCoinState> LosesCoins;
        public readonly List<TallyBoxBonusCoinState> StayCoins;
        public readonly Dictionary<int, int> TallyBoxCoins;
        public readonly List<TallyBoxBonusCoinState> InitialCoinValues;

        /// <summary>
        /// The last two parameters default to null, so InitialCoinValues and
        /// PreviousTallyBoxCoinsCount stay null unless a caller supplies them. Readers must check
        /// them before use.
        /// </summary>
        public TallyBoxBonusCoinsDto(List<TallyBoxBonusCoinState> stayCoins,
            List<TallyBoxBonusCoinState> losesCoins, TallyBoxBonusTallyBoxValue tallyBoxCoinsCount,
            Dictionary<int, int> tallyBoxCoins,
            List<TallyBoxBonusCoinState> initialCoinValues = null,
            TallyBoxBonusTallyBoxValue previousTallyBoxCoinsCount = null)
        {
            PreviousTallyBoxCoinsCount = previousTallyBoxCoinsCount;
            TallyBoxCoinsCount = tallyBoxCoinsCount;
            LosesCoins = losesCoins;
            StayCoins = stayCoins;
            TallyBoxCoins = tallyBoxCoins;
            InitialCoinValues = initialCoinValues;
        }
    }
}
