using Autofac;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Com.Android.Vending.Billing;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The player's loyalty tier as the lobby's LoyaltyService reads it (lobby/tier/userInfo, lobby/tierv2/info; the login
    // turns TRS on): a new player starts at the lowest tier, a purchase's points raise it, and a machine opened by tier opens for the new tier.
    [Collection("Android device")]
    public class TierTests : LobbyShell
    {
        [Fact]
        public void A_purchase_raises_the_players_tier_which_opens_the_machines_of_that_tier()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var loyalty = _lobby.Resolve<LoyaltyService>();
            var byTier = _session.Games.All[GameServer.TierMachinesEvery - 1];
            Assert.True(_session.IsTrsEnabled);
            Assert.False(loyalty.IsTierFake);
            Assert.Equal(LoyaltyStatus.Bronze, loyalty.SocialStatus);
            Assert.False(byTier.IsUnlocked(_session.UserInfo.level, loyalty.SocialStatus));
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
            Buy<string>(PaymentPageType.Coins, PaymentType.Coins, TransactionSourceType.InApp, options => options[5], out _);

            Run(() => loyalty.Update(false));

            Assert.Equal(LoyaltyStatus.Silver, loyalty.SocialStatus);
            Assert.Equal("Silver", loyalty.GetTier().tierName);
            Assert.Equal(5, loyalty.GetBenefitRealValue(LoyaltyBenefit.CoinPackages));
            Assert.True(byTier.IsUnlocked(_session.UserInfo.level, loyalty.SocialStatus));
        }
    }
}
