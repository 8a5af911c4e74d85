/*
 * Carries the outcome of a lucky spin purchase: an amount, SrPoints and a collected flag.
 */
namespace BRITEVEX.Shared.LuckySpin.Controller {
    public class BuyLuckySpinResult {
        /// <summary>
        /// One shared instance for a zero result, with AlreadyCollected left at its default false.
        /// </summary>
        public static BuyLuckySpinResult Empty = new BuyLuckySpinResult {Amount = 0, SrPoints = 0};

        public double Amount;
        public int SrPoints;
        public bool AlreadyCollected;
    }
}
