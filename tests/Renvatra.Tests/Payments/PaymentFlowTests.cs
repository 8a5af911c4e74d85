/*
 * Runs PaymentFlow.Buy end to end with a real dynamic config and game session, and with fakes for
 * the store and every analytics sink. It then checks the flow status, the session's is_payer flag
 * and the events sent to adx. The fake store decides the outcome by writing the chosen
 * PurchaseStatus and VerifyStatus onto the payment during Buy. The three tests pair purchased with
 * verified, user-canceled with not verified, and purchased with unrecoverable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Server.Model;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using EventStreaming;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using Xunit;

namespace Renvatra.Tests.Payments
{
    // The payment flow's verdict on what the store and the verification answered: only a paid and verified purchase completes.
    public class PaymentFlowTests
    {
        /// <summary>
        /// Its events are never raised; the outcome travels only on the payment object that Buy
        /// fills in before its task completes.
        /// </summary>
        private class Store : IPaymentService
        {
            public PurchaseStatus Answer;
            public VerifyStatus Verify;
            public event Action<IPayment, TransactionStatusResponse> Purchased = delegate { };
            public event Action<IPayment, TransactionStatusResponse> PurchaseFailed = delegate { };
            public event Action<IPayment, TransactionStatusResponse> PurchaseRecovered = delegate { };
            public event Action<IPayment, TransactionStatusResponse> PurchaseRecoverFailed = delegate { };
            public bool CanMakePayments => true;
            public void Initialize() { }
            public void RunRecovery() { }
            public IPayment CreatePayment(string productName) => new Payment<GooglePlayPurchase> { ProductName = productName };
            public Task Buy(IPayment payment)
            {
                // The cast holds for payments made by CreatePayment above, which always builds a
                // Payment<GooglePlayPurchase>.
                var p = (Payment<GooglePlayPurchase>)payment;
                p.Purchase = new GooglePlayPurchase { ProductName = p.ProductName, Status = Answer };
                p.VerifyStatus = Verify;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Records event names in order; a sale is recorded as sale, and Referral is null.
        /// </summary>
        private class Adx : IAdx
        {
            public readonly List<string> Events = new List<string>();
            public Task Initialize() => Task.CompletedTask;
            public Task<string> Referral => Task.FromResult<string>(null);
            public Task SendEvent(string eventName, string data = null) { Events.Add(eventName); return Task.CompletedTask; }
            public Task SendSaleEvent(string data, IPayment payment) { Events.Add("sale"); return Task.CompletedTask; }
        }

        /// <summary>
        /// Ga, Es and AdWords are no-op sinks, present so that RenvatraAnalytics and AdWordsTracker
        /// can be constructed.
        /// </summary>
        private class Ga : IGoogleAnalytics
        {
            public void LogScreen(string screen) { }
            public void LogEvent(string category, string name) { }
            public void LogEvent(string category, string name, string label) { }
            public void LogEvent(string category, string name, string label, int value) { }
            public void LogTiming(TimeSpan time, string category, string variable, string label) { }
            public void LogError(string message) { }
            public void LogException(Exception ex) { }
            public void SetVariable(int index, string value) { }
            public void SendTransaction(IPayment payment, string productType, double cost) { }
        }

        private class Es : IEventStreaming
        {
            public long Seed { get; set; }
            public TimeSpan DispatchPeriod { get; set; }
            public int DispatchSize { get; set; }
            public EventsConfig Config => null;
            public void Configure(EventsConfig conf) { }
            public void SetVariable(string key, string value) { }
            public void SetVariable(string key, Func<string> valueGetter) { }
            public void ClearVariable(string key) { }
            public void SendEvent(ESEventBase e) { }
            public void SendEvent(ESEventBase e, bool force) { }
        }

        private class AdWords : IAdWords
        {
            public string SdkVersion => "";
            public void TrackInstall() { }
            public void TrackSale(string value) { }
            public void Track(string id, string label, string value, bool isRepeatable) { }
        }

        private static (PaymentFlowResult result, GameSession session, Adx adx) Buy(PurchaseStatus answer, VerifyStatus verify)
        {
            // The config is parsed from an in-memory JSON string with payments.disabled false and
            // fire_adwords_payment_conversion 0, then built with no prefixes. PaymentSettings and
            // AdWordsTrackerSettings both read it.
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(),
                new MemoryStream(Encoding.UTF8.GetBytes("{ \"payments\": { \"disabled\": false }, \"adwords\": { \"fire_adwords_payment_conversion\": 0 } }")));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            // A standalone session for user id 7, updated from an empty user info response and no
            // features, so each test starts from the flag values of that empty response.
            var session = new GameSession(ServerSession.CreateStandalone("7", "token", default(ClientType)), LoginMode.Standalone, false);
            session.UpdateState(new GetUserInfoResponse(), new GameFeatures(new List<FeatureDto>()), null, null, new UserMessage[0], null);
            var adx = new Adx();
            var flow = new PaymentFlow(new Store { Answer = answer, Verify = verify }, new PaymentSettings(config), session,
                new RenvatraAnalytics(null, new Ga(), new Es(), null), adx, new AdWordsTracker(new AdWords(), new AdWordsTrackerSettings(config)));
            // The transaction creator returns id t1; the result is waited on synchronously, since
            // every fake here returns completed tasks.
            var result = flow.Buy(PaymentType.Coins, "coins_pack_1", 0.99,
                () => Task.FromResult(new CreateTransactionResult { TransactionId = "t1" })).GetAwaiter().GetResult();
            return (result, session, adx);
        }

        [Fact]
        public void PaidAndVerifiedPurchaseCompletesAndMarksThePayer()
        {
            var (result, session, adx) = Buy(PurchaseStatus.Purchased, VerifyStatus.Verified);

            Assert.Equal(PaymentFlowStatus.Completed, result.Status);
            Assert.True(session.UserInfo.is_payer);
            // Expects exactly these two adx events, first_time_deposit and then the sale, for a
            // user the session had not yet marked as a payer.
            Assert.Equal(new[] { "first_time_deposit", "sale" }, adx.Events);
        }

        [Fact]
        public void PurchaseTheStoreLeavesUnpaidIsCanceledAndGrantsNothing()
        {
            var (result, session, adx) = Buy(PurchaseStatus.UserCanceled, VerifyStatus.NotVerified);

            Assert.Equal(PaymentFlowStatus.Canceled, result.Status);
            Assert.False(session.UserInfo.is_payer);
            // A cancel sends nothing to adx.
            Assert.Empty(adx.Events);
        }

        [Fact]
        public void PaidPurchaseThatFailsVerificationIsLostNotCompleted()
        {
            var (result, session, adx) = Buy(PurchaseStatus.Purchased, VerifyStatus.Unrecoverable);

            Assert.Equal(PaymentFlowStatus.Failed, result.Status);
            Assert.False(session.UserInfo.is_payer);
            // Unrecoverable verification ends as Failed, with only invalid_sale sent and the user
            // left a non-payer, even though the store reported a purchase.
            Assert.Equal(new[] { "invalid_sale" }, adx.Events);
        }
    }
}
