/*
 * Re-spin win total: the response's win amount plus its initial re-spin win amount.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Utils
{
    public static class ReSpinWinAmountCalculator
    {
        public static double CalculateWithInitialAmount(SpinResponseEx response)
        {
            return response.WinAmount + response.InitialReSpinWinAmount;
        }
    }
}
