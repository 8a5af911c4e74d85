/*
 * Picks one of two configured icon maps from the segmentation state that the rule data holds under
 * the configured segmentation id. AboveSegment and EqualSegment select the above-or-equal map, and
 * any other state selects the below map. Build returns null only when the source itself is null;
 * the chosen dictionary is returned as it is, not copied.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Components.Segmentation;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
	public class IconsReplaceBySegmentationBuilder : AbstractRuleParamsBuilder
	{
		private readonly string _progressiveBarSegmentationId;
		private readonly Dictionary<int, int> _aboveOrEqualSegmentIcons;
		private readonly Dictionary<int, int> _belowSegmentIcons;


		public IconsReplaceBySegmentationBuilder(string progressiveBarSegmentationId,
			Dictionary<int, int> aboveOrEqualSegmentIcons, Dictionary<int, int> belowSegmentIcons)
		{
			_progressiveBarSegmentationId = progressiveBarSegmentationId;
			_aboveOrEqualSegmentIcons = aboveOrEqualSegmentIcons;
			_belowSegmentIcons = belowSegmentIcons;
		}

		public override object Build(IRuleData source)
		{
			object result = null;
			if (source != null)
			{
				// The key is the configured segmentation id, not a fixed name, and the stored
				// value is cast directly to the state type rather than tested with "as".
				var segmentationState = (SegmentationTotalBetChangedState) source.GetDataValue(_progressiveBarSegmentationId);
				result = GetMappingByState(segmentationState);
			}
			return result;
		}

		private static bool IsFeaturesEnableBySegmentation(SegmentationTotalBetChangedState state)
		{
			return state == SegmentationTotalBetChangedState.AboveSegment ||
				   state == SegmentationTotalBetChangedState.EqualSegment;
		}

		/// <summary>
		/// Returns one of the constructor's dictionaries, so a caller that changes the result also
		/// changes this builder's configuration for every later call.
		/// </summary>
		private Dictionary<int, int> GetMappingByState(SegmentationTotalBetChangedState state)
		{
			if (!IsFeaturesEnableBySegmentation(state))
			{
				return _belowSegmentIcons;
			}
			return _aboveOrEqualSegmentIcons;
		}
	}
}
