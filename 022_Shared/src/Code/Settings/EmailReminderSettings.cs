/*
 * Holds a per-session flag, false by default, that the reminder controller sets once the popup has
 * been created and handled.
 */
using Evtero;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.EmailReminder
{
	public class EmailReminderSettings
	{
		public bool HasSeenEmailReminderInSession;

		public EmailReminderSettings(UserSettingsProvider settings)
		{
		}
	}
}
