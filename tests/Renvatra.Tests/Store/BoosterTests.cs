using System;
using System.Linq;
using Autofac;
using BRITEVEX.Shared.API.Boosters;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Com.Android.Vending.Billing;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The white-wedge bonanza bought from the store's boosters page as BuyBoostersController buys it: the load reads the
    // player's active boosters and the tutorial's state, and the bonanza, once paid for, multiplies the hourly bonus.
    [Collection("Android device")]
    public class BoosterTests : LobbyShell
    {
        [Fact]
        public void A_bought_bonanza_is_active_with_its_multiplier_and_multiplies_the_hourly_bonus()
        {
            PlayStore.Reset();
            // a day whose promotion leaves the hourly bonus as it is
            _host.Server.Clock = () => new DateTime(2026, 12, 13, 9, 0, 0, DateTimeKind.Utc);
            LoadTheLobby();
            var boosters = _lobby.Resolve<BoostersService>();
            Assert.False(boosters.IsBonanzaActive);
            Assert.Equal(BoosterTutorialStates.Empty, _lobby.Resolve<BoostersSettings>().TutorialState.Value);
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);

            var result = Buy<BoostersData>(PaymentPageType.Boosters, PaymentType.WhiteWedgeBonanza, TransactionSourceType.InApp,
                options => options.First(o => o.skuData.id == (int)BoosterTypes.WhiteWedgeBonanza), out var option);
            boosters.SetBoosters(Run(() => _lobby.Resolve<BoostersApi>().GetBoosters(new[] { BoosterTypes.WhiteWedgeBonanza })), true);
            var collected = Run(() => _lobby.Resolve<BonusApi>().CollectHourlyBonus());

            Assert.Equal(PaymentFlowStatus.Completed, result.Status);
            Assert.True(boosters.IsBonanzaActive);
            Assert.Equal(option.skuData.data.multiplier, boosters.BonanzaMultiplier);
            Assert.Equal(Player.HourlyBonus * _session.UserInfo.level * option.skuData.data.multiplier, collected.bonusValue.Value);
        }
    }
}
