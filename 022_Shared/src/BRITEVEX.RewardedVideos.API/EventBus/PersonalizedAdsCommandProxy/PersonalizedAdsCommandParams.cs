/*
 * Carries a cancellation token and the personalized-ads flag for the personalized-ads command,
 * both fixed at construction.
 */
using System.Threading;

namespace BRITEVEX.RewardedVideos.API.EventBus.CommandProxy
{
	public class PersonalizedAdsCommandParams
	{
		public readonly CancellationToken Token;
		public readonly bool IsPersonalAdsEnabled;

		public PersonalizedAdsCommandParams(CancellationToken token, bool isPersonalAdsEnabled)
		{
			Token = token;
			IsPersonalAdsEnabled = isPersonalAdsEnabled;
		}
	}
}
