/*
 * Makes sure a chosen game's remote resources are present before it opens. On start it shows the
 * splash screen and completes at once when the game is embedded or already downloaded. Otherwise
 * it starts or prioritizes the download and completes when the progress reporter reports Received
 * for the game's id. Stopping unsubscribes from the reporter and removes the splash.
 */
using System.Linq;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Games.API.Model;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.RemoteResourcesExtensions;
using RemoteResources;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.Load;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Stand
{
    using Navigator = BRITEVEX.CommonViews.Items.Navigator;

    public class StandGameResourcesController : ControllerWithResultBase<StandMachineControllerResultBase>
    {
        private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;
        private readonly ProgressReporter<int> _progressReporter;
        private readonly Navigator _navigator;

        /// <summary>
        /// Set by the builder before start and read in OnStart without a null check.
        /// </summary>
        public GameModel GameInfo;
        
        public StandGameResourcesController(RemoteResourceManagerStrategy remoteResourceManagerStrategy, ProgressReporter<int> progressReporter,
            Navigator navigator)
        {
            _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
            _progressReporter = progressReporter;
            _navigator = navigator;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            _navigator.ApplicationSplashScreenController.ShowSplashScreen();
            // Subscribing before the download starts means a Received report raised while
            // DownloadOrPrioritize runs still reaches the handler.
            _progressReporter.ProgressStateChanged += OnProgressReporterProgressStateChanged;

            // The download state is looked up by ResourceId.
            var copied = _remoteResourceManagerStrategy.IsDownloaded(GameInfo.ResourceId);

            if (GameInfo.IsEmbedded || copied)
            {
                Complete();
            }
            else
            {
                // Completion here is left to the progress handler; the controller keeps running
                // until then.
                await _remoteResourceManagerStrategy.DownloadOrPrioritize(GameInfo);
            }
        }

        protected override void OnStop()
        {
            _progressReporter.ProgressStateChanged -= OnProgressReporterProgressStateChanged;
            _navigator.ApplicationSplashScreenController.RemoveSplashScreen();
        }

        protected override void OnDispose()
        {
        }

        private void OnProgressReporterProgressStateChanged(int[] ids, ProgressState progressState)
        {
            // The match uses GameId, not ResourceId; e.g. ids [5, 12] with GameId 12 in the
            // Received state completes, while a Downloading state does not.
            if (progressState == ProgressState.Received && ids.Any(i => i.Equals(GameInfo.GameId)))
            {
                Complete();
            }
        }

        private void Complete()
        {
            Complete(new StandMachineControllerResultBase(this, GameInfo));
        }
    }
}
