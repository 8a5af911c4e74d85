/*
 * Immutable record of one coin in the tally box bonus. The constructor stores a coin index and two
 * state strings in readonly fields, which cannot be reassigned afterward.
 */
namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    /// <summary>
    /// Current Coin State within Tally Bonus Game.
    /// </summary>
    internal class TallyBoxBonusCoinState
    {
        public readonly string FirstState;
        public readonly string SecondState;
        public readonly int CoinIndex;

        public TallyBoxBonusCoinState(string firstState, string secondState, int coinIndex)
        {
            FirstState = firstState;
            SecondState = secondState;
            CoinIndex = coinIndex;
        }
    }
}
