/*
 * Declares starting and stopping of message handling.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Interactor
{
    public interface IUnlockShinySetsFeatureInteractor
    {
        void StartMessageHandling();
        void StopMessageHandling();
    }
}
