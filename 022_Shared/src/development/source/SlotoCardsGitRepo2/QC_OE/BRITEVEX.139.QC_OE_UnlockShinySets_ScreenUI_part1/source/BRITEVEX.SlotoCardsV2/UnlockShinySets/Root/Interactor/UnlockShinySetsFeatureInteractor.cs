/*
 * Listens for unlock messages while started and, for each message, starts loading the static
 * assets and the sets info at the same time. The feature presenter calls StartMessageHandling on
 * initialize and StopMessageHandling on dispose, and subscription to the observer follows those
 * two calls. Loading failures are logged inside Loading and do not reach the message handler.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Interactor
{
    using System;
    using System.Threading.Tasks;
    using Common.Loader;
    using Messaging;
    using XLog;
    using Evtero;
    using Messaging.Model;

    internal class UnlockShinySetsFeatureInteractor : IUnlockShinySetsFeatureInteractor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsFeatureInteractor));

        private readonly IUnlockShinySetMessagingObserver _messagingObserver;

        private readonly IUnlockShinySetsInfoLoader _shinySetsInfoLoader;

        private readonly IUnlockShinySetsStaticAssetsLoader _staticAssetsLoader;

        public UnlockShinySetsFeatureInteractor(IUnlockShinySetMessagingObserver messagingObserver, 
            IUnlockShinySetsInfoLoader shinySetsInfoLoader, 
            IUnlockShinySetsStaticAssetsLoader staticAssetsLoader)
        {
            _messagingObserver = messagingObserver;
            _shinySetsInfoLoader = shinySetsInfoLoader;
            _staticAssetsLoader = staticAssetsLoader;
        }

        public void StartMessageHandling()
        {
            _messagingObserver.Start();
            _messagingObserver.ShinySetsUnlockReceived += OnShinySetsUnlockReceived;
        }

        public void StopMessageHandling()
        {
            _messagingObserver.ShinySetsUnlockReceived -= OnShinySetsUnlockReceived;
            _messagingObserver.Stop();
        }

        private void OnShinySetsUnlockReceived(UnlockShinySetsMessage message)
        {
            // The returned task is not awaited, so the handler returns at once and loads for
            // several messages can overlap.
            this.Loading(message);
        }

        private async Task<Unit> Loading(UnlockShinySetsMessage message)
        {
            try
            {
                var assetsLoadingTask = _staticAssetsLoader.LoadUnlockShinySetsStaticAssets();
                var infoPackLoadingTask = _shinySetsInfoLoader.LoadSetsInfo(message);

                // WhenAll waits for both loads. If either fails, its exception is rethrown here
                // and logged, and the method still returns Unit.Nothing.
                await Task.WhenAll(assetsLoadingTask, infoPackLoadingTask);
            }
            catch (Exception e)
            {
                Log.Error("Loading failed:  ", e);
            }

            return Unit.Nothing;
        }
    }
}
