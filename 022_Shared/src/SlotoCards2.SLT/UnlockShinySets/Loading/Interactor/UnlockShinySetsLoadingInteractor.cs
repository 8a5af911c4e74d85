/*
 * Facade that the loading screen uses over the static-assets loader and the set-info loader.
 */
using System.Threading.Tasks;
using global::Evtero;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Interactor
{
    internal class UnlockShinySetsLoadingInteractor : IUnlockShinySetsLoadingInteractor
    {
        private readonly IUnlockShinySetsStaticAssetsLoader _staticAssetsLoader;
        private readonly IUnlockShinySetsInfoLoader _setsInfoLoader;

        public UnlockShinySetsLoadingInteractor(IUnlockShinySetsStaticAssetsLoader staticAssetsLoader, IUnlockShinySetsInfoLoader setsInfoLoader)
        {
            _staticAssetsLoader = staticAssetsLoader;
            _setsInfoLoader = setsInfoLoader;
        }

        public Task<bool> LoadUnlockShinySetsStaticAssets()
        {
            return _staticAssetsLoader.LoadUnlockShinySetsStaticAssets();
        }

        /// <summary>
        /// Starts no new load; it only waits for set-info loads already begun from unlock messages.
        /// </summary>
        public Task<Unit> LoadSetsInfo()
        {
            return _setsInfoLoader.WhenAllLoaded();
        }

        public bool IsUnlockShinySetsLoaded()
        {
            // True when the asset bundle is present and no set-info load is running; it does not
            // require that any sets were loaded.
            return _staticAssetsLoader.IsUnlockShinySetsStaticAssetsAvailable() && !_setsInfoLoader.HasLoadingInProgress();
        }
    }
}
