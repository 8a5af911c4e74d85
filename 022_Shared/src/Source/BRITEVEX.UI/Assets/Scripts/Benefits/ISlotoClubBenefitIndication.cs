/*
 * Indication contract that shows a points amount as a double, or hides it.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface ISlotoClubBenefitIndication
    {

        void ShowSlotoClubIndication(double pointsAmount);

        void HideSlotoClubIndication();

    }
}
