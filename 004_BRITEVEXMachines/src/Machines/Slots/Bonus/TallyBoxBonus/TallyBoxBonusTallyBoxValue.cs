/*
 * Holds one tally box value as a step, a text value and a state; each defaults to 0 or an empty
 * string when omitted.
 */
namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusTallyBoxValue
    {
        public readonly string State;
        public readonly int Step;
        public readonly string Value;

        public TallyBoxBonusTallyBoxValue(int step = 0, string value = "", string state = "")
        {
            State = state;
            Step = step;
            Value = value;
        }
    }
}
