/*
 * Event that carries a feature name and a segmentation total-bet state. TryGetSegmentState returns
 * the state only for an event of this type whose feature name matches; otherwise it returns false
 * with the state set to None.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Segmentation
{

	internal class SegmentationTotalBetChangedEvent : IEvent
	{

		#region Fields

		public readonly string FeatureName;

		public readonly SegmentationTotalBetChangedState State;

		#endregion

		#region Constructors

		public SegmentationTotalBetChangedEvent(string featureName, SegmentationTotalBetChangedState state)
		{
			FeatureName = featureName;
			State = state;
		}

		public static bool TryGetSegmentState(IEvent e, string featureName, out SegmentationTotalBetChangedState state)
		{
			// Uses string.Equals, an ordinal, case-sensitive match; a null FeatureName on the
			// event throws here.
			if ((e is SegmentationTotalBetChangedEvent livetimeEvent) && livetimeEvent.FeatureName.Equals(featureName)) {
				state = livetimeEvent.State;
				return true;
			}

			state = SegmentationTotalBetChangedState.None;
			return false;
		}

		#endregion

	}
}
