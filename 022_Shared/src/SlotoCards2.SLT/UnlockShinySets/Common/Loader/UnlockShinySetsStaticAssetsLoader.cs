/*
 * Requests the feature's remote static asset bundle and reports whether it is ready, using the tag
 * from UnlockShinySetsAssetsTag. Loading waits on the assets handler and turns the outcome into a
 * logged bool. Availability is a direct check against the same handler with the same tag.
 */
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Settings;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using XLog.Interface;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader
{
    internal class UnlockShinySetsStaticAssetsLoader : IUnlockShinySetsStaticAssetsLoader
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsStaticAssetsLoader));

        private readonly IRemoteAssetsHandler _assetsHandler;

        /// <summary>
        /// Its token is passed to each load request; once it is cancelled, loads report false.
        /// </summary>
        private readonly CancellationTokenSource _disposeToken;

        public UnlockShinySetsStaticAssetsLoader(IRemoteAssetsHandler assetsHandler)
        {
            _assetsHandler = assetsHandler;
            _disposeToken = new CancellationTokenSource();
        }

        public Task<bool> LoadUnlockShinySetsStaticAssets()
        {
            return LoadStaticAssets(UnlockShinySetsAssetsTag.UnlockShinySetsAssets, _disposeToken.Token);
        }

        public bool IsUnlockShinySetsStaticAssetsAvailable()
        {
            return _assetsHandler.IsAssetsAvailable(UnlockShinySetsAssetsTag.UnlockShinySetsAssets);
        }

        private async Task<bool> LoadStaticAssets(string assetsTag, CancellationToken stopToken)
        {
            var result = await _assetsHandler.RequestAndWait(assetsTag, stopToken);
            // Cancellation wins over the handler's result: a true result returned after
            // cancellation still yields false.
            if (stopToken.IsCancellationRequested)
            {
                Log.Info($"Static resources with tag '{assetsTag}' loading were cancelled.");
                return false;
            }

            if (result)
            {
                Log.Info($"Static resources with tag '{assetsTag}' were loaded successfully.");
            }
            else
            {
                Log.Warn($"Static resources with tag '{assetsTag}' were not loaded.");
            }
            return result;
        }
    }
}
