using System;
using System.Reflection;
using System.Threading.Tasks;
using BRITEVEX.Arena.Login;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using Facebook.Common;
using Xunit;

namespace Renvatra.Tests.Login
{
    // A logout takes the login type the app kept and clears it; a Facebook player is logged out of Facebook too.
    public class LegacyLogoutTests
    {
        // answers only the members the logout uses; any other call fails the test
        public class Recorder : DispatchProxy
        {
            public LoginMode LastLoginType;
            public int Logouts;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "get_LastLoginType": return LastLoginType;
                    case "set_LastLoginType": LastLoginType = (LoginMode)args[0]; return null;
                    case "Logout": Logouts++; return Task.CompletedTask;
                    default: throw new InvalidOperationException(method.Name);
                }
            }
        }

        [Fact]
        public async Task Logout_OfAFacebookPlayer_LogsOutOfFacebookAndClearsTheLoginType()
        {
            var settings = DispatchProxy.Create<IAppSettings, Recorder>();
            var facebook = DispatchProxy.Create<IFacebook, Recorder>();
            ((Recorder)(object)settings).LastLoginType = LoginMode.Facebook;

            await new LegacyLogoutCommand(settings, facebook).Execute();

            Assert.Equal(1, ((Recorder)(object)facebook).Logouts);
            Assert.Same(LoginMode.None, ((Recorder)(object)settings).LastLoginType);
        }
    }
}
