/*
 * Holds the reminder configuration as mutable fields; the service reads IsAssociated to turn
 * reminders off.
 */
namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationReminderSettings
    {
        public int CoolDown;
        public int TheNewUserUpToDays;
        public int TheNewUserCoolDown;
        public bool IsAssociated;
        public object LastReminderTs;
    }
}
