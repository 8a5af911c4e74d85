/*
 * Contract for changing the total bet against a given value, from below or from above.
 */
namespace BRITEVEX.Machines.Bind
{
    public interface IBetCalculator
    {
		void ChangeTotalBetLowerOrEqualThen(double value, bool decreaseLines);

        void ChangeTotalBetHigherOrEqualThen(double value);
    }
}
