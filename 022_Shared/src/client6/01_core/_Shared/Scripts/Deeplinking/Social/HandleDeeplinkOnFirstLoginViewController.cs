/*
 * Controller step that, on the first launch only, waits for a subclass to process a deferred
 * deeplink and then completes with no result value. On later launches it completes right away.
 * PendingDeeplinkData is left for subclasses to set.
 */
using System.Threading.Tasks;
using Core.Http;
using Nito.AsyncEx;
using BRITEVEX.AutofacExtensions;
using SYDENOR.Common.Controllers.Infra;
using Evtero;
using EventStreaming.Unity;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.Deeplinking.Social
{
    public abstract class HandleDeeplinkOnFirstLoginController : ControllerWithResultBase
    {
        private readonly IAppSettings _settings;

        protected abstract Task ProcessDeferredDeepLink();

        public BRITEVEX.Shared.Common.DeeplinkTrackingParams PendingDeeplinkData { get; protected set; }

        protected HandleDeeplinkOnFirstLoginController(IAppSettings settings)
        {
            _settings = settings;
        }

        protected override void OnInitialize() { }

        /// <summary>
        /// Because this method is async void, an exception from ProcessDeferredDeepLink does not
        /// reach the caller, and Complete is not called in that case.
        /// </summary>
        protected override async void OnStart()
        {
            if (_settings.IsFirstLaunch)
            {
                await ProcessDeferredDeepLink();
            }

            Complete(Unit.Nothing);
        }

        protected override void OnStop() { }
        protected override void OnDispose() { }
    }
}
