/*
 * Card view contract with one argument-less call to refresh its ask button.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public interface IAskedCardView
    {
        void UpdateAskButton();
    }
}
