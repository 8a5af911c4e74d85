/*
 * Request body whose cmd field selects the reminder timestamp update.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.RegistrationReminders.API
{
    public class RegistrationReminderUpdateRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "UPDATE_REMINDER_TS";
    }
}
