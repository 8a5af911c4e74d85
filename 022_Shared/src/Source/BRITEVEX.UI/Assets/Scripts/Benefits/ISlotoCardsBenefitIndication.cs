/*
 * Indication contract that shows cards by rareness, count and total count, or hides them.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface ISlotoCardsBenefitIndication
    {
        void ShowSlotoCards(int rareness, int count, int totalCount);
        void HideSlotoCardsIndication();
    }
}
