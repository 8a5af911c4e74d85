/*
 * Builds, on a retrigger, the UpdatedSegmentationTotalBet event with the feature name as its id.
 * SegmentationTotalBetComponent handles it by dispatching at once and refreshing its thresholds.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.RetriggerEventsSystem;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
	public class SegmentationTotalBetEventsBuilder : IRetriggerEventsBuilder
	{
		private readonly string _featureName;
		public SegmentationTotalBetEventsBuilder(string featureName)
		{
			_featureName = featureName;
		}
		public IEvent Build(RetriggerEventContext context)
		{
			return new SimpleEventWithId(
				"UpdatedSegmentationTotalBet",
				_featureName
			);
		}
	}
}
