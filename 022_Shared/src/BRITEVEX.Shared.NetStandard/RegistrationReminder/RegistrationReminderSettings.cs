/*
 * Plain holder for cooldown values, a new-user day limit and an association flag; the empty
 * constructor leaves every field at zero or false.
 */
namespace BRITEVEX.Contracts.RegistrationReminder
{
    public class RegistrationReminderSettings
    {
        public int CoolDown;
        public int TheNewUserUpToDays;
        public int TheNewUserCoolDown;
        public bool IsAssociated;

        public RegistrationReminderSettings()
        {
        }
    }
}
