/*
 * Connects the booster service to the payment system. A service built with a PaymentSystem can
 * fetch the boosters payment page and turn its options into the fallback boosters whose
 * multipliers are shown when none is active. A service built without one never fetches, and its
 * fallbacks are made from no option.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Shared.Boosters
{
    public partial class BoostersService
    {
        private readonly PaymentSystem _paymentSystem;

        /// <summary>
        /// Chains to the parameterless constructor so the Boosters repository exists before the
        /// payment system is stored.
        /// </summary>
        public BoostersService(PaymentSystem paymentSystem) : this()
        {
            _paymentSystem = paymentSystem;
        }

        public async Task GetPossibleBoosters(GameFeatures features)
        {
            // Returns without a request when there is no payment system or the boosters feature is
            // off.
            if (_paymentSystem == null || !features.Contains(GameFeature.Boosters))
                return;

            // ConfigureAwait(false) means SetPossibleBoosters may run on a pool thread rather than
            // the caller's context.
            var page = await _paymentSystem.GetPaymentPage<BoostersData>(PaymentPageType.Boosters, new List<KeyValuePair<string, string>>()).ConfigureAwait(false);
            SetPossibleBoosters(page);
        }
    }
}
