using BRITEVEX.RegistrationReminders.API.Model;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public interface IRegistrationReminderService
    {
        bool WillDuplicateSharingReminder(RegistrationReminderTriggers triggers);
        void UpdateTimeStamp();
        bool Approve(global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers trigger); // the API trigger, as the using above means (the namespace's own enum hides it)
    }
}
