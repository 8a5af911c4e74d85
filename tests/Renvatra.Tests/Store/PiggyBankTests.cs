/*
 * These tests fill the piggy bank by spinning a game through GameApi, then refresh
 * IPiggyBankService so that _session.PiggyBank holds the balance. Breaking the bank uses
 * PaymentSystem's piggy page, with its page id and option id passed into the transaction factory
 * that PaymentFlow calls. The server's balance is compared before and after. A freshly loaded
 * lobby, with nothing bet, gets no piggy page at all.
 */
using System.Threading;
using Autofac;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PiggyBank.Service;
using Com.Android.Vending.Billing;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The piggy bank: a share of each bet fills it, and breaking it (as BuyBreakPiggyBankController buys it, with the
    // piggy's payment token) pays the piggy into the balance; an empty one is not for sale.
    [Collection("Android device")]
    public class PiggyBankTests : LobbyShell
    {
        [Fact]
        public void Spins_fill_the_piggy_bank_and_breaking_it_paid_moves_the_piggy_into_the_balance()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var game = _lobby.Resolve<GameApi>();
            // The game is started before it is spun, and both calls use the session's token.
            Run(() => game.StartGame(1, _session.Session));
            Run(() => game.Spin(1, 20, 0, _session.Session));
            var piggy = _lobby.Resolve<IPiggyBankService>();
            // The spin alone does not change _session.PiggyBank; only this refresh reads the new
            // balance.
            Run(() => piggy.RefreshPiggyBank());
            var filled = _session.PiggyBank.Balance;
            Assert.True(filled > 0);

            var system = _lobby.Resolve<PaymentSystem>();
            // When the bank is empty this page is null, as the second test shows.
            var page = Run(() => system.GetPaymentPageForPiggy(null, CancellationToken.None));
            var option = page.options[0];
            PlayStore.AddProduct(option.mobileProductName, "inapp", "$" + option.cost, "Piggy bank");
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
            var before = _host.Server.BalanceOf(UserId);
            var result = Run(() => _lobby.Resolve<PaymentFlow>().Buy(PaymentType.BreakPiggyBank, option.mobileProductName, option.cost,
                () => system.CreateTransactionForPiggy(option.mobileProductName, option.cost, page.pageId, option.optionId, CancellationToken.None)));
            // The refresh after the purchase is needed for _session.PiggyBank to show the broken
            // bank as 0.
            Run(() => piggy.RefreshPiggyBank());

            Assert.Equal(PaymentFlowStatus.Completed, result.Status);
            // For example, a balance of 1000 before and a piggy of 20 should end at 1020.
            Assert.Equal(before + filled, _host.Server.BalanceOf(UserId));
            Assert.Equal(0, _session.PiggyBank.Balance);
        }

        [Fact]
        public void An_empty_piggy_bank_has_no_break_to_buy()
        {
            LoadTheLobby();

            Assert.Null(Run(() => _lobby.Resolve<PaymentSystem>().GetPaymentPageForPiggy(null, CancellationToken.None)));
        }
    }
}
