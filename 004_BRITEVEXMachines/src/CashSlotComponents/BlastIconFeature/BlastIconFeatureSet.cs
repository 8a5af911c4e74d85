/*
 * Wires the blast icon feature under the id "BlastIconFeature". It creates a promotion-gated
 * detector, a data builder given both icon maps, a resource monitor for the blast popup scene and
 * an action source using the range formatter. A null jackpot map falls back to
 * CashSlotConstants.IconIndexFastCashJackpots. A null formatter falls back to a
 * DefaultRangeFormatContainer.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{

	public class BlastIconFeatureSet<T> : FeatureSetBase where T : IPromotionRepository
	{
		/// <summary>
		/// Has no default. The data builder enumerates it, so it must not be null.
		/// </summary>
		private readonly Dictionary<int, int> _blastIconsIds;
		private readonly Dictionary<int, int> _iconIndexFastCashJackpots;
		private readonly RangeFormatContainer _rangeFormatContainer;

		public BlastIconFeatureSet(Dictionary<int, int> blastIconsIds, Dictionary<int, int> iconIndexFastCashJackpots = null, RangeFormatContainer rangeFormatContainer = null)
		{
			_blastIconsIds = blastIconsIds;
			_iconIndexFastCashJackpots = iconIndexFastCashJackpots ?? CashSlotConstants.IconIndexFastCashJackpots;
			_rangeFormatContainer = rangeFormatContainer ?? new DefaultRangeFormatContainer();
		}

		public override string Id => "BlastIconFeature";

		protected override FeatureDetectorBase CreateFeatureDetector()
		{
			// T selects the promotion repository whose PromoEnabled flag gates detection.
			return new BlastIconFeatureDetector<T>();
		}

		protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
		{
			return new BlastIconFeatureDataBuilder(_blastIconsIds, _iconIndexFastCashJackpots);
		}

		protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
		{
			return new SimpleResourceMonitor(
				  "slot/popups/blastIcons/scene.object"
			);
		}

		protected override FeatureActionSourceBase CreateFeatureActionSource()
		{
			return new BlastIconFeatureActionSource(_rangeFormatContainer);
		}
	}
}
