/*
 * Indication contract with argument-less calls to show and to hide the indication.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface IStampCardsIndication
    {
        void ShowStampCardsIndication();

        void HideStampCardsIndication();
    }
}
