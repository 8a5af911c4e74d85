/*
 * Adds each prize of a spin result into the session's running totals, keyed by prize image name.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Storage;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public class SessionStatsStorageMutator : ISessionStatsStorageMutator {
        private readonly ISessionStatsStorageMutable _sessionStatsStorageMutable;

        public SessionStatsStorageMutator(ISessionStatsStorageMutable sessionStatsStorageMutable) {
            _sessionStatsStorageMutable = sessionStatsStorageMutable;
        }

        public void AddSpinResult(SpinResultModel spinResult) {
            var prizes = spinResult.Prizes;

            foreach (var prize in prizes) {
                // When Amount counts as insignificant at a 0.01 tolerance, the multiplier is added
                // instead of the amount.
                var amount = prize.Amount.IsInsignificant(0.01) ? prize.Multiplier : prize.Amount;

                PrizeModel aggregatedPrize;
                if (!_sessionStatsStorageMutable.AggregatedPrizes.TryGetValue(prize.ImageName, out aggregatedPrize)) {
                    aggregatedPrize = new PrizeModel(prize.ImageName, prize.PackageId, amount, prize.SkuId, prize.WinLineId, prize.Multiplier);
                } else {
                    // The stored model is replaced, not changed in place. Its amount is the old
                    // total plus this one, while the other fields come from the latest prize.
                    // Example: image X winning 20 and then 30 leaves an entry for X of 50.
                    aggregatedPrize = new PrizeModel(prize.ImageName, prize.PackageId, aggregatedPrize.Amount + amount, prize.SkuId,
                        prize.WinLineId, prize.Multiplier);
                }

                _sessionStatsStorageMutable.AggregatedPrizes[prize.ImageName] = aggregatedPrize;
            }
        }
    }
}
