using Autofac;
using BRITEVEX.Shared.RegistrationReminders;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // A guest's registration reminder as ArenaController (back from a machine) and OpenPaymentPageCommand (after buying
    // coins) ask for it, and as RegistrationReminderCommand marks it shown.
    [Collection("Android device")]
    public class RegistrationReminderTests : LobbyShell
    {
        [Fact]
        public void A_guests_reminder_is_approved_back_from_a_machine_and_after_buying_coins_then_held_back_for_its_cool_down()
        {
            LoadTheLobby();
            var reminders = _lobby.Resolve<RegistrationReminderService>();
            Assert.True(reminders.Approve(RegistrationReminderTriggers.Game));
            Assert.True(reminders.Approve(RegistrationReminderTriggers.UserPurchaseCoins));

            reminders.UpdateTimeStamp();

            Assert.True(RunThrough(() => !reminders.Approve(RegistrationReminderTriggers.Game)));
        }
    }
}
