/*
 * Runs GooglePlayPurchaseService over GooglePlayBillingService against a PlayStore holding one
 * product, coins_pack_1. Start resets that store and builds both services around one
 * RecordingObserver and logger. It then initializes the purchase service, so every test begins
 * from the same catalog. One test expects a purchase that is not paid to end with no purchase data
 * and a cancel. The other has the store report an owned purchase and walks it from unfulfilled
 * through Fulfill.
 */
using Com.Android.Vending.Billing;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using Xunit;

namespace Renvatra.Tests.Android
{
    [Collection("Android device")]
    public class GooglePlayPurchaseTests
    {
        private static (GooglePlayPurchaseService service, RecordingObserver observer) Start()
        {
            PlayStore.Reset();
            PlayStore.AddProduct("coins_pack_1", "inapp", "$0.99", "Coins");
            var observer = new RecordingObserver();
            var logger = new QuietLogger();
            var billing = new GooglePlayBillingService(new StoreActivity(), observer, logger, logger);
            var service = new GooglePlayPurchaseService(billing, observer, logger);
            Assert.True(AndroidTestDevice.Run(service.Initialize()));
            return (service, observer);
        }

        [Fact]
        public void PurchaseAnsweredUnpaidIsNotGranted()
        {
            var (service, observer) = Start();

            var purchase = AndroidTestDevice.Run(service.Purchase("coins_pack_1"));

            Assert.NotEqual(PurchaseStatus.Purchased, purchase.Status);
            Assert.Null(purchase.PurchaseData);
            Assert.True(observer.Canceled);
            Assert.False(observer.Completed);
        }

        [Fact]
        public void OwnedPurchaseIsFoundUnfulfilledAndConsumedOnce()
        {
            var (service, _) = Start();
            // The owned purchase is set after Start, so the reset store holds it only for this
            // test.
            PlayStore.SetOwnedPurchase("coins_pack_1");

            Assert.True(AndroidTestDevice.Run(service.IsUnfulfilled("coins_pack_1")));
            var owned = AndroidTestDevice.Run(service.GetPurchases(false));
            // Fulfill consumes the owned purchase, so the same product no longer counts as
            // unfulfilled afterwards.
            Assert.True(AndroidTestDevice.Run(service.Fulfill(owned[0], false)));
            Assert.False(AndroidTestDevice.Run(service.IsUnfulfilled("coins_pack_1")));
        }
    }
}
