/*
 * Mutable request holding an ad placement and a ForceUpdate flag.
 */
namespace BRITEVEX.RewardedVideos.API.EventBus.CommandProxy
{
	public class AdModelByPlacementParam
	{
		public AdPlacement Placement;
		public bool ForceUpdate;
	}
}
