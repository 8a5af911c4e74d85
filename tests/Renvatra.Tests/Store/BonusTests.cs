/*
 * Each test loads a guest lobby through LobbyShell, resolves the client APIs from the lobby
 * container, runs their calls through Run, and compares results against balances read from the
 * stub server. Tests that control time point the server clock at the _now field, so moving _now
 * moves server time for later calls. Reload is how the bonus panel's state gets into the session
 * before its assertions.
 */
using System;
using System.Linq;
using Autofac;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using ApiCommunication.Exceptions;
using Com.Android.Vending.Billing;
using BRITEVEX.Shared.RegistrationReminders;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // What a new guest's lobby gets of the bonuses and the login: the hourly bonus as BonusController collects it, the
    // mega bonus, its paid respin, the lotto bonus and the lucky spin as their controllers call them (the bonus panel's
    // state as BonusController reloads it into the session), the welcome bonus and the registration reminder's settings
    // the first login names.
    [Collection("Android device")]
    public class BonusTests : LobbyShell
    {
        /// <summary>
        /// The tests' starting instant. A clock lambda reads this field on each call, so later
        /// changes to it are seen by the server.
        /// </summary>
        private DateTime _now = new DateTime(2026, 12, 12, 9, 0, 0, DateTimeKind.Utc);

        private BonusModel Reload()
        {
            // Fetches the hourly bonus state and stores it in the session, so assertions read the
            // same model the panel would show.
            _session.UpdateBonus(Run(() => _lobby.Resolve<BonusApi>().GetHourlyBonus()));
            return _session.BonusModel;
        }

        // The server's clock passes the hourly bonus's period; the panel's reload halfway keeps the session.
        private void PassTheHourlyPeriod()
        {
            // The period is passed as two half steps with a reload in between.
            _now += TimeSpan.FromTicks(Player.HourlyBonusPeriod.Ticks / 2);
            Reload();
            _now += TimeSpan.FromTicks(Player.HourlyBonusPeriod.Ticks / 2);
        }

        [Fact]
        public void The_hourly_bonus_is_paid_once_and_collecting_it_again_early_is_the_already_collected_error()
        {
            LoadTheLobby();
            var bonus = _lobby.Resolve<BonusApi>();
            var before = _host.Server.BalanceOf(UserId);

            var collected = Run(() => bonus.CollectHourlyBonus());
            // A second collect within the same period is refused with an API error, not a second
            // payment.
            var early = Assert.ThrowsAny<ApiResponseException>(() => Run(() => bonus.CollectHourlyBonus()));

            Assert.Equal(before + collected.bonusValue.Value, collected.balance);
            Assert.True(ServerErrorRegistry.IsBonusAlreadyCollectedError(early.ErrorCode));
            // The refused collect leaves the server balance where the first collect put it.
            Assert.Equal(collected.balance, _host.Server.BalanceOf(UserId));
        }

        [Fact]
        public void After_four_hourly_bonuses_the_mega_wheel_pays_the_value_the_server_drew_and_the_count_starts_again()
        {
            // The clock is set before the lobby loads, so every call in the test uses _now.
            _host.Server.Clock = () => _now;
            LoadTheLobby();
            var mega = _lobby.Resolve<IMegaBonusApi>();
            // Each hourly collect is followed by a full period, so the next collect is not early.
            for (var i = 0; i < GameServer.MegaBonusAfter; i++)
            {
                Run(() => _lobby.Resolve<BonusApi>().CollectHourlyBonus());
                PassTheHourlyPeriod();
            }
            Assert.Equal(BonusType.MegaBonus, Reload().BonusType);
            Assert.True(_session.BonusModel.IsReady);

            var wheel = Run(() => mega.GetMegaBonus(BonusType.DailyBonus));
            var spin = Run(() => mega.SpinMegaBonus(BonusType.DailyBonus));
            var before = _host.Server.BalanceOf(UserId);
            var collected = Run(() => mega.CollectMegaBonus(false, spin.bonusId, BonusType.DailyBonus));

            // winId indexes the wheel's segments in order, and the spin's total equals that
            // segment's value.
            Assert.Equal(wheel.segments.Values.ElementAt(spin.winId), spin.totalAmount);
            Assert.Equal(before + spin.totalAmount, collected.balance);
            Assert.True(collected.respinAvailable);
            // Once the mega bonus is collected the panel shows the special bonus, with the counter
            // back at 0 and not ready.
            Assert.Equal(BonusType.SpecialBonus, Reload().BonusType);
            Assert.Equal(0, _session.BonusModel.Counter);
            Assert.False(_session.BonusModel.IsReady);
        }

        [Fact]
        public void A_paid_respin_is_to_recover_at_the_lobbys_start_until_it_is_spun_and_collected()
        {
            PlayStore.Reset();
            LoadTheLobby();
            var mega = _lobby.Resolve<IMegaBonusApi>();
            // Before any purchase nothing needs recovering.
            Assert.False(Run(() => _lobby.Resolve<BonusApi>().NeedRecover()).needRecover);

            // The next store purchase is handed to the server's RegisterPurchase, so the server
            // records the respin as paid.
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
            // The respin page is expected to offer exactly one option, since Single throws
            // otherwise.
            Assert.Equal(PaymentFlowStatus.Completed, Buy<string>(PaymentPageType.ReSpinMegaBonus, PaymentType.ReSpinMegaBonus, TransactionSourceType.RespinMegaBonusDialog, o => o.Single(), out _).Status);
            // A respin that is paid but not yet spun is what the lobby's start reports as needing
            // recovery.
            var recovery = Run(() => _lobby.Resolve<BonusApi>().NeedRecover());
            Assert.True(recovery.needRecover);
            Assert.Equal(BonusType.RespinMegaBonus, recovery.BonusType);
            var spin = Run(() => mega.SpinMegaBonus(BonusType.RespinMegaBonus));
            var collected = Run(() => mega.CollectMegaBonus(false, spin.bonusId, BonusType.RespinMegaBonus));

            Assert.Equal(spin.totalAmount, collected.bonusValue);
            Assert.Equal(collected.balance, _host.Server.BalanceOf(UserId));
            Assert.False(Run(() => _lobby.Resolve<BonusApi>().NeedRecover()).needRecover);
            // After the respin has been collected it cannot be spun again.
            Assert.ThrowsAny<ApiResponseException>(() => Run(() => mega.SpinMegaBonus(BonusType.RespinMegaBonus)));
        }

        [Fact]
        public void On_a_lotto_day_the_lotto_bonus_takes_the_hourly_bonus_place_and_pays_its_value_times_the_drawn_multiplier()
        {
            // Steps forward a day at a time until the server calls the day a lotto day. The clock
            // is set only afterwards, so the lobby starts on that day.
            while (!GameServer.IsLottoDay(_now))
            {
                _now = _now.AddDays(1);
            }
            _host.Server.Clock = () => _now;
            LoadTheLobby();
            var lotto = _lobby.Resolve<ILottoBonusApi>();
            Assert.Equal(BonusType.LottoBonus, Reload().BonusType);

            var spin = Run(() => lotto.SpinBonus(BonusType.Lotto));
            var before = _host.Server.BalanceOf(UserId);
            var collected = Run(() => lotto.CollectHourlyBonus());

            // The paid value is the spin's base value times the multiplier at the selected index.
            Assert.Equal(spin.bonusValue * spin.multipliersBonusInfo.multipliers[spin.multipliersBonusInfo.selectedIndex], collected.bonusValue);
            Assert.Equal(before + collected.bonusValue.Value, collected.balance);
            Assert.Equal(BonusType.SpecialBonus, Reload().BonusType);
        }

        [Fact]
        public void A_lucky_spin_bought_after_a_coins_purchase_wins_one_of_its_six_multipliers_and_is_listed_until_collected()
        {
            PlayStore.Reset();
            LoadTheLobby();
            // The lucky spin after a purchase needs this session feature.
            Assert.Contains(GameFeature.MiniGameAfterPurchase, _session.Features);
            var lucky = _lobby.Resolve<ILuckySpinBonusApi>();
            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
            // A coins purchase comes first, taking the first option offered.
            Buy<string>(PaymentPageType.Coins, PaymentType.Coins, TransactionSourceType.InApp, o => o.First(), out _);

            PlayStore.PayNextPurchase(_host.Server.RegisterPurchase);
            var bought = Buy<string>(PaymentPageType.LuckySpin, PaymentType.LuckySpin, TransactionSourceType.MiniGameAfterPersonalOffer, o => o.Single(), out var option);
            var values = Run(() => lucky.GetValues(bought.Payment.TransactionId));
            // The bought bonus is listed among the user's bonuses under the lucky spin type with
            // the same id.
            Assert.Equal(values.bonusId, Run(() => lucky.GetUserBonuses()).Single(b => b.bonusType == GameServer.LuckySpinBonusType).bonusId);
            var before = _host.Server.BalanceOf(UserId);
            var spin = Run(() => lucky.CollectBonus(values.bonusId));

            // the popup's six multipliers, its "up to" the top one, its win multiplier one of them
            Assert.Equal(6, values.bonusValues.Length);
            Assert.Equal(values.bonusValues.Last(), option.quantity);
            Assert.Contains(spin.bonusInfo.winMultiplier, values.bonusValues);
            Assert.Equal(before + spin.bonusValue, spin.balance);
            // Once collected, the lucky spin is no longer listed.
            Assert.Empty(Run(() => lucky.GetUserBonuses()));
        }

        [Fact]
        public void A_new_guests_first_login_gives_the_session_its_welcome_bonus_and_the_reminders_settings()
        {
            LoadTheLobby();

            Assert.Equal(Player.WelcomeCoins, _session.WelcomeBonus);
            var reminders = _lobby.Resolve<RegistrationReminderSettings>();
            // The reminder cooldown comes from the server, and a new guest has no last-reminder
            // timestamp.
            Assert.Equal(GameServer.ReminderCoolDownMinutes, reminders.CoolDown);
            Assert.Null(reminders.LastReminderTs);
        }
    }
}
