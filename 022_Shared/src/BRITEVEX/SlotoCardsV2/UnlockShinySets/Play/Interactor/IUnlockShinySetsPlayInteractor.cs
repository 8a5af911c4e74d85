/*
 * Declares a single boolean query for whether unlocked shiny sets exist.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Play.Interactor
{
    public interface IUnlockShinySetsPlayInteractor
    {
        bool HasUnlockedShinySets();
    }
}
