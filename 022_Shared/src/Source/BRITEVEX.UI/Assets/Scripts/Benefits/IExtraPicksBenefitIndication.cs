/*
 * Indication contract that receives an extra-picks amount as an int.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface IExtraPicksBenefitIndication
    {
        void SetExtraPicksAmount(int amount);
    }
}
