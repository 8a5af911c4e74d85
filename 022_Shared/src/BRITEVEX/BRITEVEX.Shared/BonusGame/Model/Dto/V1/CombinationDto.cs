/*
 * One V1 combination with its features, rewards, completion flag and match count.
 */
namespace BonusGame.Api.Model.Dto.V1
{
	public class CombinationDto
	{
		public int combinationId;
		public FeaturesDto[] features;
		public RewardDto[] rewards;
		public bool complete;
		public object info;
		public int matchCount;
	}
}
