/*
 * Holds an amount that ResponseModifier adds to the response's win rather than setting it.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public class ModifyWinAmount
    {
        public readonly double WinAmount;

        public ModifyWinAmount(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
