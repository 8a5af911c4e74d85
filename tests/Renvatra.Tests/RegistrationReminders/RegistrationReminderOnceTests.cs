using System.Runtime.CompilerServices;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RegistrationReminders;
using Xunit;

namespace Renvatra.Tests.RegistrationReminders
{
    public class RegistrationReminderOnceTests
    {
        // RegistrationInfoPopupController<TPopup>.OnStart skips its popup when the service says the reminder
        // would repeat the one just shown on a share (e.g. FiveInRowPopupComponent's 5-in-a-row share).
        [Fact]
        public void ReminderAfterAShareIsSkippedOnceThenShownAgain()
        {
            var service = (RegistrationReminderService)RuntimeHelpers.GetUninitializedObject(typeof(RegistrationReminderService));

            Assert.False(service.WillDuplicateSharingReminder(new NInRowSharing(1000, 5, 3, 5)));
            Assert.True(service.WillDuplicateSharingReminder(null));
            Assert.False(service.WillDuplicateSharingReminder(null));
        }
    }
}
