/*
 * Builds a RegistrationReminderService over file-backed user settings and a standalone session
 * with the Reminders feature, then asks it to approve triggers. Each step changes what the service
 * reads: first the last-reminder time stamp in the settings provider, then the IsAssociated flag
 * on the settings object the service was given.
 */
using System;
using System.IO;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Env;
using Xunit;
using Trigger = BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers;

namespace Renvatra.Tests.RegistrationReminders
{
    public class RegistrationReminderTriggerApprovalTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own settings directory, and Dispose deletes it, so no stored
        /// time stamp is carried from one run to the next.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), "renvatra-reminder-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        // ShowRegistrationReminderCommand asks the service by the newer triggers: right after a reminder, the return to
        // the lobby waits for the cool-down while a guest's share is reminded at once; a linked account gets neither.
        [Fact]
        public void Back_to_lobby_waits_for_the_cool_down_but_a_guest_share_is_approved_until_the_account_is_linked()
        {
            var provider = new UserSettingsProvider(new FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(_home)));
            var session = new GameSession(ServerSession.CreateStandalone("7", "token", default(ClientType)), LoginMode.Standalone, false);
            // The session's features include Reminders.
            session.SetGameFeatures(new GameFeatures(new[] { new FeatureDto { featureId = (int)GameFeature.Reminders } }));
            var settings = new RegistrationReminderSettings { CoolDown = 600, TheNewUserUpToDays = 3, TheNewUserCoolDown = 60 };
            var service = new RegistrationReminderService(session, new GamerSettings(provider), provider, null,
                new RegistrationReminderRule(settings), settings);

            // Nothing is stored yet, so the first return to the lobby is approved.
            Assert.True(service.Approve(Trigger.BackToLobbyFromMachine));
            // Writing the current ticks makes it look as if a reminder was just shown, so the 600
            // cool-down has not passed.
            provider.GetProperty("LastReminderTimeStamp", 0L).Value = DateTime.Now.Ticks;

            Assert.False(service.Approve(Trigger.BackToLobbyFromMachine));
            Assert.True(service.Approve(Trigger.ShareGift));

            // The same settings instance the service holds is changed in place.
            settings.IsAssociated = true;
            Assert.False(service.Approve(Trigger.ShareGift));
        }
    }
}
