/*
 * Contract that applies an array of benefit types in one call.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface IBenefitContainer
    {
        void ApplyBenefits(BenefitType[] benefits);
    }
}
