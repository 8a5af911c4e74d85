/*
 * GamerSettings over file storage in a fresh temp folder and a GameSession are flipped one field
 * at a time. After each change, WelcomeScreenShouldBeShown is read again, showing the property
 * reflects the current state on each read.
 */
using System;
using System.IO;
using BRITEVEX.Arena.Login;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Env;
using Xunit;

namespace Renvatra.Tests.Load
{
    // The load job shows the welcome screen to a first login that hasn't seen it, and to every guest session.
    public class WelcomeScreenSettingsTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "renvatra-welcome-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_home)) Directory.Delete(_home, true);
        }

        [Fact]
        public void A_returning_regular_session_skips_the_welcome_screen_but_a_guest_session_gets_it()
        {
            // A new folder means HasSeenWelcomeScreen starts unset.
            var gamer = new GamerSettings(new UserSettingsProvider(new FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(_home))));
            var session = new GameSession(null, LoginMode.Standalone, false) { SessionType = SessionType.Regular };
            var settings = new WelcomeScreenSettings(gamer, session);

            // A regular session that is not a first login does not show it.
            Assert.False(settings.WelcomeScreenShouldBeShown);

            session.IsFirstLogin = true;
            Assert.True(settings.WelcomeScreenShouldBeShown);

            // A first login that has already seen the screen skips it.
            gamer.HasSeenWelcomeScreen.Value = true;
            Assert.False(settings.WelcomeScreenShouldBeShown);

            // A guest session shows it even with the seen flag set.
            session.SessionType = SessionType.Guest;
            Assert.True(settings.WelcomeScreenShouldBeShown);
        }
    }
}
