/*
 * Routes ShowRegistrationReminder messages on the SM.RegistrationReminders topic to
 * ShowRegistrationReminderCommand. That command publishes RegistrationReminderShown on the same
 * topic.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationRemindersCommandBinder : GenericCommandBinder
    {
        public RegistrationRemindersCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "SM.RegistrationReminders")
        {
            Bind("ShowRegistrationReminder").To<ShowRegistrationReminderCommand>()
				.Build();
        }
    }
}
