/*
 * Shows the popups that belong on the loading screen and finishes with a Unit result through
 * Complete, whether they are shown, disabled or fail. On start it checks the settings. If popups
 * are disabled it completes at once. If they are ready it shows them now. Otherwise it subscribes
 * to the ready-changed event and starts them when readiness turns true. Showing logs a start and
 * an all-complete analytics event around the GDPR step, which creates the data protection
 * controller only when its feature id is enabled.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using SM.Addressables.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Controllers;
using SM.GeneralDataProtectionRegulation.Controller;
using BRITEVEX.Analytics;
using SM.Segmentation.API;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Audio;
using SM.Offerwall.Controller;
using BRITEVEX.Tutorial.UI.Popups;
using SM.Audio;
using XLog;

namespace BRITEVEX.Arena.Load.LoadScreenPopups
{
    using Game = Evtero.Game;
    public class LoadScreenPopupsController : UIControllerWithResultBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LoadScreenPopupsController));
        private readonly IFeatureProvider _featureProvider;
        private readonly IControllerFactory _controllerFactory;
        private readonly ILoadScreenPopupsSettings _settings;
        private readonly IRenvatraAnalytics _analytics;
        private readonly Game _game;

        public LoadScreenPopupsController(IUIFactory uiFactory, IOverlayFactory overlayFactory,
            IFeatureProvider featureProvider, IControllerFactory controllerFactory,
            ILoadScreenPopupsSettings settings, Game game, IRenvatraAnalytics analytics)
            : base(uiFactory, overlayFactory)
        {
            _featureProvider = featureProvider;
            _controllerFactory = controllerFactory;
            _settings = settings;
            _game = game;
            _analytics = analytics;
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// This is async void, so failures of the popup path must be handled inside
        /// SafeCheckAndShowPopups; nothing here would observe them.
        /// </summary>
        protected override async void OnStart()
        {
            if (!_settings.IsEnabled)
            {
                Log.Info($"Load screen popups disabled!");
                Complete(Unit.Nothing);
                return;
            }

            if (_settings.IsReadyToShow)
            {
                await SafeCheckAndShowPopups();
            }
            else
            {
                Log.Info("Waiting for ready to show.");
                // Until readiness arrives the controller stays uncompleted. OnDispose removes this
                // handler in case readiness never comes.
                _settings.ReadyToShowChanged += OnReadyToShowChanged;
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _settings.ReadyToShowChanged -= OnReadyToShowChanged;
        }

        /// <summary>
        /// Runs on every change, including changes to false. Only a change to true starts the
        /// popups, and the handler is removed first, so a later toggle back to true does not show
        /// them a second time.
        /// </summary>
        private void OnReadyToShowChanged()
        {
            Log.Info($"Ready to show changed to {_settings.IsReadyToShow}.");
            if (_settings.IsReadyToShow)
            {
                _settings.ReadyToShowChanged -= OnReadyToShowChanged;
                // The popup work is handed to _game.MarshalAsync instead of running inline inside
                // the settings event callback.
                _game.MarshalAsync(() => SafeCheckAndShowPopups());
            }
        }

        /// <summary>
        /// Without this catch, a failure would skip the Complete call at the end of
        /// CheckAndShowPopups. Here the error is logged, a forced LOADING_POPUPS_ERROR event is
        /// sent, and the controller still completes with Unit.Nothing.
        /// </summary>
        private async Task SafeCheckAndShowPopups()
        {
            try
            {
                await CheckAndShowPopups();
            }
            catch (Exception e)
            {
                Log.Error("Exception occured during showing popups on loading", e);
                _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event("LOADING_POPUPS_ERROR")).Build());
                Complete(Unit.Nothing);
            }
        }

        /// <summary>
        /// The start and all-complete events share the "loading" funnel and timer. Complete is
        /// reached only after the GDPR step has been awaited.
        /// </summary>
        private async Task CheckAndShowPopups()
        {
            _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event("LOADING_POPUPS_START"))
                .ApplyFunnel("loading")
                .ApplyTimer("loading")
                .Build());
            Log.Info("Checking popups to show during loading.");
            await CheckGdprPopup();

            _analytics.LogEventForce(_analytics.CreateEventBuilder(ES.Event("LOADING_POPUPS_ALL_COMPLETE"))
                .ApplyFunnel("loading")
                .ApplyTimer("loading")
                .Build());

            Log.Info("All popups showing done, completing");
            Complete(Unit.Nothing);
        }

        private async Task CheckGdprPopup()
        {
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.GdprShowDuringLoading))
            {
                // Awaited, so this controller does not complete until the data protection child
                // controller's task finishes.
                await this
                    .CreateAndAddController<DataProtectionRegulationController, Unit>(_controllerFactory, OverlayFactory);
            }
            else
            {
                Log.Info("GDPR popup showing during loading is disabled.");
            }
        }
    }
}
