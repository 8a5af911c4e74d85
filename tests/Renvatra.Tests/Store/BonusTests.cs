using System;
using Autofac;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Bonus;
using ApiCommunication.Exceptions;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.API;
using Renvatra.Stubs.Server;
using Xunit;

namespace Renvatra.Tests.Store
{
    // What a new guest's lobby gets of the bonuses and the login: the hourly bonus as BonusController collects it, the
    // welcome bonus and the registration reminder's settings the first login names.
    [Collection("Android device")]
    public class BonusTests : LobbyShell
    {
        [Fact]
        public void The_hourly_bonus_is_paid_once_and_collecting_it_again_early_is_the_already_collected_error()
        {
            LoadTheLobby();
            var bonus = _lobby.Resolve<BonusApi>();
            var before = _host.Server.BalanceOf(UserId);

            var collected = Run(() => bonus.CollectHourlyBonus());
            var early = Assert.ThrowsAny<ApiResponseException>(() => Run(() => bonus.CollectHourlyBonus()));

            Assert.Equal(before + collected.bonusValue.Value, collected.balance);
            Assert.True(ServerErrorRegistry.IsBonusAlreadyCollectedError(early.ErrorCode));
            Assert.Equal(collected.balance, _host.Server.BalanceOf(UserId));
        }

        [Fact]
        public void A_new_guests_first_login_gives_the_session_its_welcome_bonus_and_the_reminders_settings()
        {
            LoadTheLobby();

            Assert.Equal(Player.WelcomeCoins, _session.WelcomeBonus);
            var reminders = _lobby.Resolve<RegistrationReminderSettings>();
            Assert.Equal(GameServer.ReminderCoolDownMinutes, reminders.CoolDown);
            Assert.Null(reminders.LastReminderTs);
            Run(() => _lobby.Resolve<RegistrationReminderApi>().UpdateReminderInfo());
        }
    }
}
