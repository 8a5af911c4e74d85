/*
 * Immutable pair of a spin's win amount and total bet, both doubles.
 */
namespace BRITEVEX.EventBusExtensions.Params.MachineActivity {
    public class SpinResponseCoinsData {
        public readonly double WinAmount;
        public readonly double TotalBet;

        public SpinResponseCoinsData(double winAmount, double totalBet) {
            WinAmount = winAmount;
            TotalBet = totalBet;
        }
    }
}
