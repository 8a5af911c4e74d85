/*
 * Pairs the ad model to show with a result carrying a read-only success flag.
 */
using BRITEVEX.RewardedVideos.API.Model;

namespace BRITEVEX.RewardedVideos.API.EventBus.CommandProxy
{
	public class ShowVideoCommandParam
	{
		public AdModel AdModel;
	}

	public class ShowVideoCommandResult
	{
		public readonly bool IsSuccess;

		public ShowVideoCommandResult(bool isSuccess)
		{
			IsSuccess = isSuccess;
		}
	}
}
