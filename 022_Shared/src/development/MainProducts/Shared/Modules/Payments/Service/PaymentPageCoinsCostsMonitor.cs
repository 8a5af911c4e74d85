/*
 * Supplies the cost of each payment page option from PaymentPageCacheService and re-raises the
 * cache's DataUpdated as Updated.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Shared.Payments.Service
{
    /// <summary>
    /// An implementation of <see cref="ICoinsCostsMonitor"/> interface using payment page service <see cref="PaymentPageCacheService"/>.
    /// </summary>
    public class PaymentPageCoinsCostsMonitor : ICoinsCostsMonitor, IDisposable
    {
        private readonly PaymentPageCacheService _paymentPageCacheService;
        public event Action Updated = () => { };

        public PaymentPageCoinsCostsMonitor(PaymentPageCacheService paymentPageCacheService)
        {
            _paymentPageCacheService = paymentPageCacheService;
            _paymentPageCacheService.DataUpdated += OnPaymentPageDataUpdated;
        }

        public async Task<double[]> GetCoinsCosts()
        {
            PaymentPage<BonusData> paymentPage = await _paymentPageCacheService.GetPaymentPageData();
            // When no page can be obtained, the result is an empty array rather than null.
            return paymentPage != null
                ? paymentPage.options.Select(o => o.cost).ToArray()
                : new double[0];
        }

        private void OnPaymentPageDataUpdated()
        {
            Updated();
        }

        public void Dispose()
        {
            // Removes the handler so the cache service stops invoking this monitor after disposal.
            _paymentPageCacheService.DataUpdated -= OnPaymentPageDataUpdated;
        }
    }
}
