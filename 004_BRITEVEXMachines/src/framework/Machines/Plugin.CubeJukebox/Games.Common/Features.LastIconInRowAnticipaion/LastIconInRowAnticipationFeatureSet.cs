/*
 * Wires the pieces of the last-icon-in-row anticipation feature together. The same resource path
 * goes to the action source and to the resource monitor, the row-to-positions map goes to the data
 * builder, and detection is handled by a respin detector. Each Create method builds a new instance
 * on every call.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.LastIconInRowAnticipation {
	internal class LastIconInRowAnticipationFeatureSet : FeatureSetBase {
		private readonly string _resourcePath;
		private readonly Dictionary<int, int[]> _iconsRows;

		public LastIconInRowAnticipationFeatureSet(string resourcePath, Dictionary<int, int[]> iconsRows) {
			_resourcePath = resourcePath;
			_iconsRows = iconsRows;
		}

		/// <summary>
		/// Fixed identifier for this feature set.
		/// </summary>
		public override string Id => "LastIconInRowAnticipationFeature";

		protected override FeatureActionSourceBase CreateFeatureActionSource() {
			return new LastIconInRowAnticipationActionSource(_resourcePath);
		}

		protected override FeatureDataBuilderBase CreateFeatureDataBuilder() {
			return new LastIconInRowAnticipationDataBuilder(_iconsRows);
		}

		protected override FeatureDetectorBase CreateFeatureDetector() {
			return new RespinFeatureDetector(new FeatureRespinDetectorCommandFactory());
		}

		protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor() {
			return new SimpleResourceMonitor(new[] { _resourcePath });
		}
	}
}
