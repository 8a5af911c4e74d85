/*
 * Result models for arena rewards: a shared empty placeholder, and a reward list with a collect
 * status and an error code that can be split by each reward's status code.
 */
using System.Runtime.Serialization;
using BRITEVEX.ArenaRewards.API.Model.Enums;
using System.Linq;

namespace BRITEVEX.ArenaRewards.API.Model
{
	[DataContract]
	public class ArenaRewardResultModel
	{
		public static ArenaRewardResultModel Empty = new ArenaRewardResultModel();
	}

	[DataContract]
	public class ArenaRewardsListModel
	{
		public readonly ArenaRewardModel[] RewardResults;
		public readonly ArenaRewardCollectStatus Status;
		public readonly long ErrorCode;

		public ArenaRewardsListModel(ArenaRewardModel[] rewardResults, ArenaRewardCollectStatus status, long errorCode)
		{
			RewardResults = rewardResults;
			Status = status;
			ErrorCode = errorCode;
		}

		public ArenaRewardsListModel(ArenaRewardCollectStatus status, long errorCode)
		{
			// The status-only constructor stores an empty array, so both filter methods return
			// empty arrays instead of reading null.
			RewardResults = new ArenaRewardModel[] { };
			Status = status;
			ErrorCode = errorCode;
		}

		public ArenaRewardModel[] CollectedRewardModels()
		{
			// Each call filters again and allocates a new array. For example, status codes [0, 5,
			// 0] give two collected rewards and one failed reward.
			return RewardResults.Where(reward => reward.StatusCode == 0L).ToArray();
		}

		public ArenaRewardModel[] FailedRewardModels()
		{
			return RewardResults.Where(reward => reward.StatusCode != 0L).ToArray();
		}
	}
}
