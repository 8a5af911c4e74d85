/*
 * Describes one tally box on restore: its index, coin count and the state names for its multiplier
 * and coin counter.
 */
namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusRestoringTallyBoxValue
    {
        public readonly string CoinsCountState;
        public readonly int Coins;
        public readonly string MultiplayerState;
        public readonly int TaillyBoxIndex;

        /// <summary>
        /// The parameter order differs from the field order, so callers must pass the multiplier
        /// state first and the coin count last.
        /// </summary>
        public TallyBoxBonusRestoringTallyBoxValue(string multiplayerState, string coinsCountState, int taillyBoxIndex,
                                                   int coins)
        {
            MultiplayerState = multiplayerState;
            CoinsCountState = coinsCountState;
            TaillyBoxIndex = taillyBoxIndex;
            Coins = coins;
        }
    }
}
