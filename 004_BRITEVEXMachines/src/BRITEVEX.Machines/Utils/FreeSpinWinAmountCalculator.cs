/*
 * Three ways to compute the free-spin win from a spin response: the free-spin amount alone, that
 * amount plus the initial free-spin win, or that sum rounded down.
 */
using System;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Utils
{
    public static class FreeSpinWinAmountCalculator
    {
        public static double CalculateDefault(SpinResponseEx response)
        {
            return response.FreeSpinsAmount;
        }

        public static double CalculateWithInitialAmount(SpinResponseEx response)
        {
            return response.FreeSpinsAmount + response.InitialFsWinAmount;
        }
        public static double CalculateWithInitialAmountAndFloor(SpinResponseEx response)
        {
            // Math.Floor rounds down, so 10.5 + 2.25 = 12.75 gives 12.
            return Math.Floor(CalculateWithInitialAmount(response));
        }
    }
}
