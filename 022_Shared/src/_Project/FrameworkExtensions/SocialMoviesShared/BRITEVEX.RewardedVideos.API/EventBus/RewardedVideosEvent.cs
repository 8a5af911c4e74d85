/*
 * String keys for rewarded-video messages, plus the topic name they belong to.
 */
namespace BRITEVEX.RewardedVideos.API.EventBus
{
	public class RewardedVideosEvents
	{
		public const string RewardedVideosGetAdByPlacement = "RewardedVideosGetAdByPlacement";

		public const string RewardedVideosAdsUpdated = "RewardedVideosAdsUpdated";

		public const string RewardedVideosShowVideo = "RewardedVideosShowVideo";

		public const string RewardedVideosShowVideoResult = "RewardedVideosShowVideoResult";

		/// <summary>
		/// This value differs from the constant's name, so match by the constant rather than by
		/// text spelled after it.
		/// </summary>
		public const string RewardedVideosShowingResultPopup = "RewardedVideosResultPopupShowed";

		public const string RewardedVideosGetPersonalized = "RewardedVideosGetPersonalized";

		public const string RewardedVideosTestAdNetworks = "RewardedVideosTestAdNetworks";
	}
	
	public class RewardedVideosEventTopic
	{
		public const string RewardedVideos = "SM.RewardedVideos";
	}
}
