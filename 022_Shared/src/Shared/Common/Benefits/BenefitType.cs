/*
 * Benefit types written in hex as 0 to 2.
 */
namespace BRITEVEX.Shared.Benefits
{
    public enum BenefitType
    {
        ThreeHrPower = 0x00,
        CollectAll = 0x01,
        TRSocialStatusSoints = 0x02,
    }
}
