/*
 * Checks that a payment whose store purchase comes back canceled goes through Buy without being
 * verified or marked purchased, while the extra data set on it before the purchase survives. One
 * stub class plays the purchase service, factory, storage, verifier and logger, so the test can
 * count verifier calls on the same object it hands to the payment service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;
using InAppPurchases;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class PaymentTests
    {
        /// <summary>
        /// Purchase type keyed on a single "sku" entry whose value is the product name, so two
        /// purchases of the same product give the same key and value.
        /// </summary>
        private class StorePurchase : Purchase
        {
            public override string[] GetUniqueKeys() => new[] { "sku" };
            public override IDictionary<string, string> GetValues() => new Dictionary<string, string> { ["sku"] = ProductName };
        }

        // The store answers every purchase unpaid, as the billing stand-in does.
        private class UnpaidStore : IPurchaseService<StorePurchase>, IPaymentFactory<Payment<StorePurchase, PaymentExtra>, StorePurchase>,
            IPaymentStorage<Payment<StorePurchase, PaymentExtra>, StorePurchase>,
            IPaymentVerifier<Payment<StorePurchase, PaymentExtra>, StorePurchase, string>, IPaymentLogger
        {
            /// <summary>
            /// Incremented by each Verify call; the test expects it to stay zero because a canceled
            /// purchase is not supposed to reach verification.
            /// </summary>
            public int Verified;
            public event Action<StorePurchase> PurchaseRestored { add { } remove { } }
            public bool CanMakePayments => true;
            public Task<bool> Initialize() => Task.FromResult(true);
            /// <summary>
            /// Every purchase returns with status UserCanceled, so no product is ever recorded as
            /// purchased by this store.
            /// </summary>
            public Task<StorePurchase> Purchase(string productName) =>
                Task.FromResult(new StorePurchase { ProductName = productName, Status = PurchaseStatus.UserCanceled });
            public Task<bool> IsUnfulfilled(string productName) => Task.FromResult(false);
            public Task<bool> Fulfill(StorePurchase purchase, bool recovery) => Task.FromResult(true);
            public Task<IList<StorePurchase>> GetPurchases(bool recovery) => Task.FromResult<IList<StorePurchase>>(new List<StorePurchase>());
            public Payment<StorePurchase, PaymentExtra> Create(string productName) => new Payment<StorePurchase, PaymentExtra>(productName, null);
            public Payment<StorePurchase, PaymentExtra> Create(string productName, StorePurchase purchase) =>
                new Payment<StorePurchase, PaymentExtra>(productName, null) { Purchase = purchase };
            public void AddPayment(Payment<StorePurchase, PaymentExtra> payment) { }
            public void UpdatePayment(Payment<StorePurchase, PaymentExtra> payment) { }
            public void RemovePayment(Payment<StorePurchase, PaymentExtra> payment) { }
            public Payment<StorePurchase, PaymentExtra>[] GetPayments() => new Payment<StorePurchase, PaymentExtra>[0];
            public Task<string> Verify(Payment<StorePurchase, PaymentExtra> payment, bool recoveryFlow) { Verified++; return Task.FromResult("OK"); }
            public void Debug(string message, Exception ex = null) { }
            public void Debug(string message, params object[] ps) { }
            public void Info(string message, Exception ex = null) { }
            public void Warn(string message, Exception ex = null) { }
            public void Error(string message, Exception ex = null) { }
            public void Error(string message, params object[] ps) { }
        }

        [Fact]
        public async Task PaymentWithExtraAnsweredUnpaidIsNeitherVerifiedNorGranted()
        {
            var store = new UnpaidStore();
            // The same store instance fills all five role arguments after the context, so Verified
            // counts calls made through whichever role the service uses for verification.
            var service = new PaymentService<Payment<StorePurchase, PaymentExtra>, StorePurchase, string>(
                new PaymentContext<Payment<StorePurchase, PaymentExtra>, StorePurchase>(), store, store, store, store, store);
            service.Initialize();
            var payment = service.CreatePayment("coins_pack_1");
            // Set before Buy so the last assertion can show that the extra data is kept through a
            // canceled purchase.
            payment.Extra.TransactionId = "ticket-1";

            await service.Buy(payment);

            // Read back through the IPayment<PaymentExtra> interface, which exposes VerifyStatus,
            // Purchase and Extra as the assertions check them.
            IPayment<PaymentExtra> result = payment;
            Assert.Equal(VerifyStatus.NotVerified, result.VerifyStatus);
            Assert.NotEqual(PurchaseStatus.Purchased, result.Purchase.Status);
            Assert.Equal(0, store.Verified);
            Assert.Equal("ticket-1", result.Extra.TransactionId);
        }
    }
}
