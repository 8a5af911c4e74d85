/*
 * Read-only flags describing a spin response, all set in the constructor: free spin, bonus,
 * feature jackpot, machine jackpot, and whether a progressive finished.
 */
namespace BRITEVEX.EventBusExtensions.Slots {
    public class SpinResponseResultData {
        public SpinResponseResultData(bool isFreeSpin, bool isBonus, bool isFeatureJackpot, bool isMachineJackpot, bool isProgressiveFinished) {
            IsFreeSpin = isFreeSpin;
            IsBonus = isBonus;
            IsFeatureJackpot = isFeatureJackpot;
            IsMachineJackpot = isMachineJackpot;
            IsProgressiveFinished = isProgressiveFinished;
        }

        public readonly bool IsFreeSpin;
        public readonly bool IsBonus;
        public readonly bool IsFeatureJackpot;
        public readonly bool IsMachineJackpot;
        public readonly bool IsProgressiveFinished;
    }
}
