/*
 * A test subclass of BaseReloginExecutor runs against a real GameSession, ReloginNotifier and
 * SessionEventAggregator, with ReloginExecutorSettings built from inline JSON. The subclass counts
 * its logins and notes whether the progress flag was set while it ran. It then fails with a given
 * exception or answers session "s2" with token "token2". Each test reads back what Execute left in
 * the settings flags, LastSuccessfulReloginTime, the session and the UserLoggedIn event.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using BRITEVEX.Relogin.API.Settings;
using BRITEVEX.Relogin.Command;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using XLog;
using Xunit;

namespace Renvatra.Tests.Login
{
    // BaseReloginExecutor as ReloginModule joins it: the settings SessionsKilledController marks, the notifier over the
    // game session and the session's events. Its one subclass in the tree (ReloginExecutor) logs in through the
    // AuthenticationFacade's server calls; here the login of the session's kind answers a new session at once.
    public class SilentReloginTests
    {
        public SilentReloginTests()
        {
            // Logging is initialized only once per process, as in the other login tests.
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        /// <summary>
        /// PerformRelogin is its only override; the base Execute decides whether it runs and
        /// applies its result.
        /// </summary>
        private sealed class StandaloneRelogin : BaseReloginExecutor
        {
            public int Logins;
            public Exception Fails;
            public bool InProgressDuringLogin;

            public StandaloneRelogin(ReloginExecutorSettings settings, ReloginNotifier notifier) : base(settings, notifier) { }

            protected override Task<SessionData> PerformRelogin(string source)
            {
                Logins++;
                // Captured during the login, because the flag is expected to be cleared again once
                // Execute returns.
                InProgressDuringLogin = Settings.IsSilentReloginInProgress;
                // A failure comes back as a faulted task instead of a synchronous throw, so it
                // surfaces where Execute awaits the login.
                if (Fails != null)
                    return Task.FromException<SessionData>(Fails);
                // No refresh token is returned, and the test expects the session to keep its old
                // one.
                return Task.FromResult(new SessionData("s2", "token2"));
            }
        }

        /// <summary>
        /// Each call builds separate config and settings, so flags set in one test never reach
        /// another.
        /// </summary>
        private static ReloginExecutorSettings Settings()
        {
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(),
                new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("{\"auto_login\":{\"relogin_to_social_network\":false}}")));
            config.Build(new DynamicConfigOptions { Prefixes = new System.Collections.Generic.List<string>() });
            return new ReloginExecutorSettings(config);
        }

        [Fact]
        public async Task Relogin_RefusedOnceTheSessionKilledPopupWasShown_ElseHandsTheNewSessionToTheGame()
        {
            var session = new GameSession(ServerSession.CreateStandalone("42", "s1", default), LoginMode.Standalone, false);
            session.UserSession = new UserSession("token1", "refresh");
            var events = new SessionEventAggregator();
            GameSession loggedIn = null;
            events.UserLoggedIn.Subscribe(s => loggedIn = s);
            var settings = Settings();
            var relogin = new StandaloneRelogin(settings, new ReloginNotifier(session, events));

            // With the skip flag set, Execute throws before any login: zero logins, the time stays
            // at MinValue and no event is raised.
            settings.IsSilentReloginSkipped = true;
            await Assert.ThrowsAsync<ApiResponseException>(() => relogin.Execute("test"));
            Assert.Equal(0, relogin.Logins);
            Assert.Equal(DateTime.MinValue, relogin.LastSuccessfulReloginTime);
            Assert.Null(loggedIn);

            settings.IsSilentReloginSkipped = false;
            // Taken before Execute so that the recorded success time must be at or after it.
            var before = DateTime.Now;
            await relogin.Execute("test");

            Assert.Equal(1, relogin.Logins);
            // The progress flag is true inside the login and false again afterwards.
            Assert.True(relogin.InProgressDuringLogin);
            Assert.False(settings.IsSilentReloginInProgress);
            Assert.True(relogin.LastSuccessfulReloginTime >= before);
            // The session id and token are replaced in place, the refresh token is kept, and the
            // same GameSession instance is raised.
            Assert.Equal("s2", session.Session.SessionId);
            Assert.Equal("token2", session.UserSession.SessionToken);
            Assert.Equal("refresh", session.UserSession.RefreshToken);
            Assert.Same(session, loggedIn);
        }

        // A failed login (the server's error) reaches the caller; the relogin is no longer in progress and nothing of the
        // session changes, so the next request may try again.
        [Fact]
        public async Task FailedRelogin_ReachesTheCaller_LeavesTheSessionAndEndsTheProgress()
        {
            var session = new GameSession(ServerSession.CreateStandalone("42", "s1", default), LoginMode.Standalone, false);
            session.UserSession = new UserSession("token1", "refresh");
            var events = new SessionEventAggregator();
            // A counter rather than a captured value, so that even a second raise would show.
            var raised = 0;
            events.UserLoggedIn.Subscribe(s => raised++);
            var settings = Settings();
            var relogin = new StandaloneRelogin(settings, new ReloginNotifier(session, events)) { Fails = new ApiResponseException("login failed") };

            await Assert.ThrowsAsync<ApiResponseException>(() => relogin.Execute("test"));

            Assert.False(settings.IsSilentReloginInProgress);
            Assert.Equal(DateTime.MinValue, relogin.LastSuccessfulReloginTime);
            Assert.Equal("s1", session.Session.SessionId);
            Assert.Equal("token1", session.UserSession.SessionToken);
            Assert.Equal(0, raised);
        }
    }
}
