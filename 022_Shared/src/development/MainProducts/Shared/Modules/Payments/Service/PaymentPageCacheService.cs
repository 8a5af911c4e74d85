/*
 * Caches the EarnChips payment page and loads it on demand from the payment system.
 * GetPaymentPageData serializes callers with a semaphore so only one load runs at a time, and it
 * stops loading after five attempts. UpdatePaymentPageData replaces the cached page from outside
 * and raises DataUpdated.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using SYDENOR.Common.Env;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics;
using PaymentPageTemplate.API;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.Payments.Service
{
    using Events = BRITEVEX.Analytics.EventStreaming.Events;

    public class PaymentPageCacheService : IDisposable
    {
        private const int MaximumRefreshAttempts = 5;
        private readonly IPaymentSystem _paymentSystem;
        private readonly RenvatraAnalytics _analytics;
        private int _refreshAttemptsCount;
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        public event Action DataUpdated = () => { };

        public PaymentPageCacheService(IPaymentSystem paymentSystem, RenvatraAnalytics analytics)
        {
            _paymentSystem = paymentSystem;
            _analytics = analytics;
        }

        public void UpdatePaymentPageData(PaymentPage<BonusData> paymentPage)
        {
            PaymentPage = paymentPage;
            DataUpdated();
        }

        public PaymentPage<BonusData> PaymentPage { get; private set; }

        public async Task<PaymentPage<BonusData>> GetPaymentPageData()
        {
            await _semaphore.WaitAsync();
            try
            {
                // A load is tried only while no page is cached. Failed loads count too, so after
                // five failures every call returns null without contacting the payment system,
                // until UpdatePaymentPageData supplies a page.
                if (PaymentPage == null && _refreshAttemptsCount < MaximumRefreshAttempts)
                {
                    _refreshAttemptsCount++;
                    PaymentPage = await LoadPaymentPageData();
                }
            }
            finally
            {
                _semaphore.Release();
            }

            return PaymentPage;
        }

        private async Task<PaymentPage<BonusData>> LoadPaymentPageData()
        {
            PaymentPage = await _paymentSystem.GetPaymentPage<BonusData>(PaymentPageType.EarnChips, new[] { new KeyValuePair<string, string>("includeUiElements", "false") }, CommonHttpSettings.ClientApiHttpMaximumRetries);
            // A page is accepted only with exactly six options. Otherwise a failure event is
            // logged with the page id, or "0" when there is no page, and null is returned, which
            // the caller stores back over the page.
            if (PaymentPage == null || PaymentPage.options == null || PaymentPage.options.Count != 6)
            {
                _analytics.LogEvent(_analytics.CreateEventBuilder(Events.ES.PaymentPageImpressionFailEvent(string.Empty, string.Empty, PaymentPage != null ? PaymentPage.pageId.ToStringFast() : "0")).ApplyFunnel("transaction").Build());
                return null;
            }
            return PaymentPage;
        }

        public void Dispose()
        {
            _semaphore.Dispose();
        }
    }
}
