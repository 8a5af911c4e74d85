/*
 * Data for a paystation step: the rewards it lists.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class AdventurePaystationStepDataDto
    {
        public AdventuresRewardDto[] rewards;
    }
}
#pragma warning restore 1591
