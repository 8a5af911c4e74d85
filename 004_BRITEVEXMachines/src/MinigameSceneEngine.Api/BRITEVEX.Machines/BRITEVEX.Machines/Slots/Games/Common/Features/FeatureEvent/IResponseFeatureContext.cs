/*
 * Adds the current and previous spin responses to the win-line, view-reel and feature-trigger
 * getters it inherits.
 */
using BRITEVEX.Machines.Networking.Model;


namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
	public interface IResponseFeatureContext : IWinLineData, IViewReelsData, IFeatureTriggerData
    {
		SpinResponseEx CurrentResponse { get; }

		SpinResponseEx PreviousResponse { get; }
    }
}
