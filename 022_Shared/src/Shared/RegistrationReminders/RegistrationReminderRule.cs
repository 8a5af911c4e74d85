/*
 * Decides whether a registration reminder is due. The first reminder is always due. Users whose
 * first run is within TheNewUserUpToDays use TheNewUserCoolDown; everyone else uses CoolDown. Both
 * cool-downs are compared in minutes.
 */
using System;
using BRITEVEX.Shared.Common.Utility;
using EventStreaming;
using GameServer.API;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationReminderRule
    {
        private readonly RegistrationReminderSettings _registrationReminderSettings;

        public RegistrationReminderRule(RegistrationReminderSettings registrationReminderSettings)
        {
            _registrationReminderSettings = registrationReminderSettings;
        }

        public bool ItIsTime(DateTime firstRunDate, DateTime? lastReminderTimeStamp, DateTime now)
        {
            if (lastReminderTimeStamp == null)
            {
                return true;
            }

            var days = (now - firstRunDate).TotalDays;
            var elapsedFromLastShow = (now - lastReminderTimeStamp.Value).TotalMinutes;
            var itIsTheNewUser = days <= _registrationReminderSettings.TheNewUserUpToDays;
            var coolDown = itIsTheNewUser
                ? _registrationReminderSettings.TheNewUserCoolDown
                : _registrationReminderSettings.CoolDown;
            // Example: first run 2 days ago with TheNewUserUpToDays 3 makes this a new user. With
            // TheNewUserCoolDown 60 and the last reminder 45 minutes ago, this returns false.
            return elapsedFromLastShow >= coolDown;
        }
    }
}
