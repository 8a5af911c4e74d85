// Stand-in for the OneConnect SDK's clients (part of the OneConnect account SDK stand-in): RestOneConnect (the SDK's
// client over the service's REST API, made from the app's settings), OneConnectFacade (the SDK's entry the app calls)
// and OneConnectActiveObjectDecorator (runs each call on the scheduler the app hands it). No OneConnect service is
// reachable: RestOneConnect takes its settings and answers as OneConnectStandIn (pages close at once, no sign-in).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneConnect
{
    public class RestOneConnect : OneConnectStandIn
    {
        public RestOneConnect(IOneConnectSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
        }
    }

    public class OneConnectFacade : IOneConnect
    {
        private readonly IOneConnect _oneConnect;

        public OneConnectFacade(IOneConnect oneConnect)
        {
            _oneConnect = oneConnect ?? throw new ArgumentNullException(nameof(oneConnect));
        }

        public Task OpenCustomPage(string page, string payload) => _oneConnect.OpenCustomPage(page, payload);

        public Task<OneConnectId> Authenticate() => _oneConnect.Authenticate();
    }

    public class OneConnectActiveObjectDecorator : IOneConnect
    {
        private readonly IOneConnect _oneConnect;
        private readonly TaskScheduler _scheduler;

        public OneConnectActiveObjectDecorator(IOneConnect oneConnect, TaskScheduler scheduler)
        {
            _oneConnect = oneConnect ?? throw new ArgumentNullException(nameof(oneConnect));
            _scheduler = scheduler ?? TaskScheduler.Default;
        }

        public Task OpenCustomPage(string page, string payload)
        {
            return Task.Factory.StartNew(() => _oneConnect.OpenCustomPage(page, payload), CancellationToken.None,
                TaskCreationOptions.None, _scheduler).Unwrap();
        }

        public Task<OneConnectId> Authenticate()
        {
            return Task.Factory.StartNew(() => _oneConnect.Authenticate(), CancellationToken.None,
                TaskCreationOptions.None, _scheduler).Unwrap();
        }
    }
}
