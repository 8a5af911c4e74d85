/*
 * Carries the blast feature result as both model and view. The fields are readonly, but the
 * collections they hold can still be changed. BlastIconWin equals the sum of the win amounts in
 * BlastStickyInfo. InitialWin is the summed delayed-blast coins.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
	public class BlastIconFeatureDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly double InitialWin;
		public readonly double BlastIconWin;
		public readonly Dictionary<ReelLinePositionIconInfo, int> BlastIconsInfo;
		public readonly IReadOnlyList<ReelLinePositionIconInfo> BlastAnticipationInfo;
		public readonly Dictionary<ReelLinePositionIconInfo, KeyValuePair<double, int>> BlastStickyInfo;

		public BlastIconFeatureDto(
			Dictionary<ReelLinePositionIconInfo, int> blastIconsInfo,
			IReadOnlyList<ReelLinePositionIconInfo> blastAnticipationInfo,
			Dictionary<ReelLinePositionIconInfo, KeyValuePair<double, int>> blastStickyInfo,
			double blastIconWin,
			double initialWin
		)
		{
			BlastIconWin = blastIconWin;
			BlastIconsInfo = blastIconsInfo;
			BlastAnticipationInfo = blastAnticipationInfo;
			BlastStickyInfo = blastStickyInfo;
			InitialWin = initialWin;
		}
	}
}
