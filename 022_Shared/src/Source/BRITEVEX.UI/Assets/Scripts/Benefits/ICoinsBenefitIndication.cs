/*
 * Indication contract that receives a coin amount as a long.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface ICoinsBenefitIndication
    {
        void SetCoinsAmount(long amount);
    }
}
