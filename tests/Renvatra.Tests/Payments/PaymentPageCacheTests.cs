/*
 * Checks PaymentPageCacheService against a fake payment system, together with an
 * AfterPurchaseBonusIndicatorsService built over it. The first test makes the first page request
 * fail. It expects the next GetPaymentPageData to start a new request and return the six-option
 * page, rather than reuse the failed request or wait on it. The second test expects
 * UpdatePaymentPageData to raise the indicators' DataUpdated for a handler added after the
 * indicators service was constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.Service;
using SYDENOR.Common.UI;
using Xunit;
using CreateTransactionResult = BRITEVEX.Payments.API.Model.Result.CreateTransactionResult;
using PaymentType = BRITEVEX.Payments.API.Model.PaymentType;

namespace Renvatra.Tests.Payments
{
    // The coins page kept by PaymentPageCacheService and the after-purchase bonus indicators read from it.
    public class PaymentPageCacheTests
    {
        // Its first page request fails as a network failure does, the next ones give the six options of the coins page.
        private class FailingOnce : IPaymentSystem
        {
            private int _requests;

            public Task<PaymentPage<T>> GetPaymentPage<T>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, int numberOfRetries)
            {
                // The count is compared before it is incremented, so only call 1 throws; call 2
                // and later return options with ids 1 to 6.
                if (_requests++ == 0)
                    throw new HttpRequestException("network failure");
                return Task.FromResult(new PaymentPage<T> { options = Enumerable.Range(1, 6).Select(i => new Option<T> { optionId = i }).ToList() });
            }

            /// <summary>
            /// Every other member throws NotSupportedException, so the cache reaching any of them
            /// would fail the test.
            /// </summary>
            public Task<CreateTransactionResult> CreateTransaction(PaymentType paymentType, string mobileProductName, double cost, int paymentPageId, int paymentOptionId, long pageAttributeId, TransactionSourceType transactionSourceType, KeyValuePair<string, string>[] additionalParams, string gameId = null, string inAppId = "", string offerId = "") => throw new NotSupportedException();
            public Task<CreateTransactionResult> CreateTransactionForPiggy(string mobileProductName, double cost, int paymentPageId, int paymentOptionId, long pageAttributeId, CancellationToken stopToken, TransactionSourceType transactionSourceType) => throw new NotSupportedException();
            public Task<PaymentPage<T>> GetPaymentPage<T>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters = null, bool withSilentReconnect = true, bool withSessionCare = true) => throw new NotSupportedException();
            public Task<PaymentPage<T>> GetPaymentPage<T>(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, IViewContext viewContext, CancellationToken stopToken) => throw new NotSupportedException();
            public Task<PaymentPage<object>> GetPaymentPageForPiggy(CancellationToken stopToken = default(CancellationToken), IViewContext viewContext = null) => throw new NotSupportedException();
            public Task<PaymentPageV3> GetPaymentPageV3(PaymentPageType paymentPageType, KeyValuePair<string, string>[] additionalParameters, CancellationToken stopToken) => throw new NotSupportedException();
            public Task CancelTransaction(string transactionId) => throw new NotSupportedException();
        }

        [Fact]
        public async Task A_failed_page_request_leaves_the_page_to_be_asked_for_again()
        {
            var cache = new PaymentPageCacheService(new FailingOnce(), null);
            // The first call must pass the HttpRequestException on to its caller.
            await Assert.ThrowsAsync<HttpRequestException>(() => cache.GetPaymentPageData());

            var again = cache.GetPaymentPageData();

            // A five-second limit turns a hang into a failure carrying this message, instead of
            // blocking the test run.
            Assert.True(again.Wait(TimeSpan.FromSeconds(5)), "the second request waits for the first forever");
            Assert.Equal(6, again.Result.options.Count);
        }

        [Fact]
        public void A_page_update_reaches_who_subscribed_to_the_indicators_after_they_were_made()
        {
            // No payment system is needed here: the page is pushed in with UpdatePaymentPageData
            // rather than requested.
            var cache = new PaymentPageCacheService(null, null);
            var indicators = new AfterPurchaseBonusIndicatorsService(null, cache);
            var updates = 0;
            // The handler is added after the indicators service already exists.
            indicators.DataUpdated += () => updates++;

            cache.UpdatePaymentPageData(new PaymentPage<BonusData>());

            // One update, one event.
            Assert.Equal(1, updates);
        }
    }
}
