/*
 * Result of proceeding with a mission: one entry per reward, each read by
 * AdventureRewardResultDtoConverter.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public class ProceedResultDto
    {
        public RewardResultDto[] rewardResults;
    }

    [Newtonsoft.Json.JsonConverter(typeof(Converters.AdventureRewardResultDtoConverter))]
    public class RewardResultDto
    {
        public AdventuresRewardSkuIdType skuId;
        public string result;
    }
}
