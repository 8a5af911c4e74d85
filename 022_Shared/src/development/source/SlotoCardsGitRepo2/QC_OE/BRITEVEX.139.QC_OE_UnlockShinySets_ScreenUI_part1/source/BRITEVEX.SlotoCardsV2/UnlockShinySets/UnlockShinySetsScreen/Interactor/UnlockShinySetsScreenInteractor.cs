/*
 * Hands the unlocked sets held in shared storage to the screen and then empties the storage, so
 * each stored set is returned by a single fetch.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Interactor
{
    using BRITEVEX.SlotoCardsV2.Common.Model.Config;
    using Common.Storage;

    internal class UnlockShinySetsScreenInteractor : IUnlockShinySetsScreenInteractor
    {
        private readonly IUnlockShinySetsStorage _unlockShinySetsStorage;

        public UnlockShinySetsScreenInteractor(IUnlockShinySetsStorage unlockShinySetsStorage)
        {
            _unlockShinySetsStorage = unlockShinySetsStorage;
        }

        public SetConfig[] FetchUnlockedShinySets()
        {
            var unlockedShinySets = _unlockShinySetsStorage.SetsInfos.ToArray();
            // Cleared after copying, so a later fetch returns an empty array until new sets are
            // stored.
            _unlockShinySetsStorage.SetsInfos.Clear();
            return unlockedShinySets;
        }
    }
}
