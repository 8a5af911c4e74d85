/*
 * Answers whether the unlock screen has anything to show by asking the shared sets-info loader two
 * questions and logging both answers; it keeps no state besides that loader.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Play.Interactor
{
    using UnlockShinySets.Common.Loader;
    using XLog;

    internal class UnlockShinySetsPlayInteractor : IUnlockShinySetsPlayInteractor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsPlayInteractor));

        private readonly IUnlockShinySetsInfoLoader _unlockShinySetsInfoLoader;

        public UnlockShinySetsPlayInteractor(IUnlockShinySetsInfoLoader unlockShinySetsInfoLoader)
        {
            _unlockShinySetsInfoLoader = unlockShinySetsInfoLoader;
        }

        public bool HasUnlockedShinySets()
        {
            bool hasLoadedSets = _unlockShinySetsInfoLoader.HasLoadedSets();
            bool hasLoadingInProgress = _unlockShinySetsInfoLoader.HasLoadingInProgress();

            Log.Info($"Has loaded sets: {hasLoadedSets}. Has loading in progress: {hasLoadingInProgress}.");

            // A load still in progress counts as true, so the router goes on to its loading step
            // and waits for the data instead of completing with nothing.
            return hasLoadedSets || hasLoadingInProgress;
        }
    }
}
