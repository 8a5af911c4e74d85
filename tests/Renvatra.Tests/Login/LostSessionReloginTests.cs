using System;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Arena.Login;
using BRITEVEX.Relogin.API;
using BRITEVEX.Contracts.Session;
using EventStreaming;
using XLog;
using Xunit;

namespace Renvatra.Tests.Login
{
    // A request that needs the session and fails with the gateway's "session lost" (-11) makes a silent relogin,
    // then is sent again; the caller gets the answer of the second sending.
    public class LostSessionReloginTests
    {
        public LostSessionReloginTests()
        {
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        private sealed class Session : IGameSession
        {
            public string UserId => "42";
            public string UserSnId => "";
            public string SessionId => "s1";
            public bool IsReady => true;
            public string SessionToken => "";
            public SYDENOR.Common.Model.ClientType ClientType => default(SYDENOR.Common.Model.ClientType);
            public LoginMode LoginMode => LoginMode.Standalone;
            public bool IsPwaClient => false;
            public DateTime LocalCreateTime => DateTime.Now.AddMinutes(-30);
        }

        private sealed class Relogin : IReloginExecutor
        {
            public int Runs;
            public Task Execute(string source) { Runs++; return Task.CompletedTask; }
            public DateTime LastSuccessfulReloginTime => DateTime.MinValue;
        }

        private sealed class Es : IEventStreaming
        {
            public long Seed { get; set; }
            public TimeSpan DispatchPeriod { get; set; }
            public int DispatchSize { get; set; }
            public EventsConfig Config => null;
            public void Configure(EventsConfig conf) { }
            public void SetVariable(string key, string value) { }
            public void SetVariable(string key, Func<string> valueGetter) { }
            public void ClearVariable(string key) { }
            public void SendEvent(ESEventBase e) { }
            public void SendEvent(ESEventBase e, bool force) { }
        }

        [Fact]
        public async Task SessionLostError_ReloginsOnceAndSendsTheRequestAgain()
        {
            var relogin = new Relogin();
            var step = new LostSessionHandlingRequestConveyorStep(new Session(),
                new RenvatraAnalytics(new Es(), new FunnelContext(), new TimerContext()), relogin);
            var lost = new ApiResponse<int>(null, null, new ApiResponseException("session lost", -11L, "lobby/getUserInfo"));
            var answer = new ApiResponse<int>(null, null, default(UniformResponse<int>));
            var sent = 0;

            var response = await step.Process(() => Task.FromResult(++sent == 1 ? lost : answer),
                new RequestExecutionParams(needSession: true)).WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Same(answer, response);
            Assert.Equal(2, sent);
            Assert.Equal(1, relogin.Runs);
        }
    }
}
