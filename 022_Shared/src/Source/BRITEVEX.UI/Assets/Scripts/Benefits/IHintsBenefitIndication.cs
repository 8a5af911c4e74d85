/*
 * Indication contract that receives a hints amount as a long.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface IHintsBenefitIndication
    {
        void SetHintsAmount(long amount);
    }
}
