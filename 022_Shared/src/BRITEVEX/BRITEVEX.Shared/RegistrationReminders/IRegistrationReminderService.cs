/*
 * Gating for registration reminders: a duplicate-sharing check, approval per trigger, and a time
 * stamp update.
 */
using BRITEVEX.RegistrationReminders.API.Model;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public interface IRegistrationReminderService
    {
        bool WillDuplicateSharingReminder(RegistrationReminderTriggers triggers);
        void UpdateTimeStamp();
        /// <summary>
        /// The global::-qualified parameter type is the same RegistrationReminderTriggers used by
        /// WillDuplicateSharingReminder.
        /// </summary>
        bool Approve(global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers trigger);
    }
}
