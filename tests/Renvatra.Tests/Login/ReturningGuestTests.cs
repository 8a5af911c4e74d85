using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Autofac;
using BRITEVEX.Shared.Common.Model;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Login
{
    // A guest's starts of the app on one device against one server: the login token its registration got is kept in the
    // app's settings, so a later start logs the same guest in.
    [Collection("Android device")]
    public class ReturningGuestTests : IDisposable
    {
        private readonly string _device = Path.Combine(Path.GetTempPath(), "renvatra-guest-device-" + Guid.NewGuid().ToString("N"));
        private readonly GameServer _server = new GameServer().Start();
        private readonly List<string> _served = new List<string>();

        public ReturningGuestTests()
        {
            _server.Served += (path, status) => { lock (_served) _served.Add(path); };
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_device))
                Directory.Delete(_device, true);
        }

        // One start of the app up to the lobby's load: the session its login made.
        private sealed class Start : AppShell
        {
            public Start(string device, GameServer server)
                : base(device, server)
            {
                Session = RunUntilTheLobbyLoads(BuildContainer(), out _).Resolve<GameSession>();
            }

            public GameSession Session { get; }
        }

        [Fact]
        public void A_guest_started_again_logs_in_to_its_account_without_registering()
        {
            string userId;
            using (var first = new Start(_device, _server))
            {
                Assert.True(first.Session.IsFirstLogin);
                userId = first.Session.Session.UserId;
            }
            Application.RestartProcess();
            lock (_served) _served.Clear();

            using (var next = new Start(_device, _server))
            {
                Assert.False(next.Session.IsFirstLogin);
                Assert.Equal(userId, next.Session.Session.UserId);
            }
            lock (_served) Assert.DoesNotContain(_served, path => path.StartsWith("/register/"));
        }
    }
}
