/*
 * Indication contract that receives a doors-tickets amount as an int.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface IDoorsTicketsBenefitIndication
    {
        void SetDoorsTicketsAmount(int amount);
    }
}
