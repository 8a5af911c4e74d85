using Autofac;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Com.Android.Vending.Billing;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // A machine above the player's level bought open as BuyMachineUnlockController buys it (payment page 3's option for the
    // machine, PaymentFlow with Google Play's purchase): the lobby's next machine list has it open by the purchase.
    [Collection("Android device")]
    public class MachineUnlockTests : LobbyShell
    {
        [Fact]
        public void A_locked_machine_the_player_paid_to_unlock_is_open_in_the_next_machine_list()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var game = _session.Games.All[10];
            Assert.True(game.IsPayToUnlock);
            Assert.False(game.IsUnlocked(_session.UserInfo.level, BRITEVEX.Shared.Loyalty.LoyaltyStatus.Bronze));
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);

            var result = Buy<GameData>(PaymentPageType.UnlockMachine, PaymentType.UnlockMachine, TransactionSourceType.BuyMachineUnlockDialog,
                options => options.Find(o => o.skuData.data.gameSubId == game.GameId), out _);

            Assert.Equal(PaymentFlowStatus.Completed, result.Status);
            var games = _lobby.Resolve<GamesRepository.Factory>()(Run(() => _lobby.Resolve<LobbyApi>().GetGamesInfo()), _session.Features, _session.UserInfo, _session.LoginMode);
            Assert.True(games[game.GameId].IsUnlockedByPay);
            Assert.False(games[game.GameId].IsPayToUnlock);
            Assert.False(games[game.GameId].IsLocked);
        }
    }
}
