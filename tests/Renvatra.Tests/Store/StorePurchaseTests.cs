/*
 * Both tests buy the second coin package through LobbyShell's Buy helper. They differ only in
 * whether the stub store was armed with PayNextPurchase, which forwards the purchase to the
 * server's RegisterPurchase. A paid purchase must add the package's quantity to the server balance
 * and set is_payer. An unpaid one must come back Canceled and leave the balance as it was.
 */
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Com.Android.Vending.Billing;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The store's coins packages bought as BuyCoinsController buys them (PaymentSystem's page and transaction, PaymentFlow
    // with Google Play's purchase and the server's verification): only a purchase the store was paid for adds coins.
    [Collection("Android device")]
    public class StorePurchaseTests : LobbyShell
    {
        private PaymentFlowResult BuyTheSecondPackage(out double coins)
        {
            // The lambda picks one option from the page, and the out parameter returns that chosen
            // option so its quantity can be read.
            var result = Buy<string>(PaymentPageType.Coins, PaymentType.Coins, TransactionSourceType.InApp, options =>
            {
                // The page is expected to hold exactly six packages, so a different catalogue
                // fails here and not in a later balance check.
                Assert.Equal(6, options.Count);
                return options[1];
            }, out var option);
            coins = option.quantity;
            return result;
        }

        [Fact]
        public void A_package_the_player_paid_for_adds_its_coins_and_makes_the_player_a_payer()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var before = _host.Server.BalanceOf(UserId);
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);

            var result = BuyTheSecondPackage(out var coins);

            Assert.Equal(PaymentFlowStatus.Completed, result.Status);
            Assert.Equal(before + coins, _host.Server.BalanceOf(UserId));
            Assert.True(_session.UserInfo.is_payer);
        }

        [Fact]
        public void A_package_the_store_leaves_unpaid_adds_nothing()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var before = _host.Server.BalanceOf(UserId);

            // No PayNextPurchase is set, so the store leaves the purchase unpaid.
            var result = BuyTheSecondPackage(out _);

            Assert.Equal(PaymentFlowStatus.Canceled, result.Status);
            Assert.Equal(before, _host.Server.BalanceOf(UserId));
        }
    }
}
