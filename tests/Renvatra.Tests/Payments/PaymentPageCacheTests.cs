using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.Service;
using Xunit;

namespace Renvatra.Tests.Payments
{
    // The coins page kept by PaymentPageCacheService and the after-purchase bonus indicators read from it.
    public class PaymentPageCacheTests
    {
        [Fact]
        public void A_page_update_reaches_who_subscribed_to_the_indicators_after_they_were_made()
        {
            var cache = new PaymentPageCacheService(null, null);
            var indicators = new AfterPurchaseBonusIndicatorsService(null, cache);
            var updates = 0;
            indicators.DataUpdated += () => updates++;

            cache.UpdatePaymentPageData(new PaymentPage<BonusData>());

            Assert.Equal(1, updates);
        }
    }
}
