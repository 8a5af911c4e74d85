/*
 * Carries the anticipation result as both model and view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.LastIconInRowAnticipation {
	public class LastIconInRowDto : IFeatureModelDto, IFeatureViewDto {
		/// <summary>
		/// Value true shows an anticipation at that icon; false withdraws one shown on the previous
		/// response.
		/// </summary>
		public readonly IDictionary<ReelLinePositionIconInfo, bool> AnticipateIconPositionInfos;

		public LastIconInRowDto(IDictionary<ReelLinePositionIconInfo, bool> anticipateIconPositionInfos) {
			AnticipateIconPositionInfos = anticipateIconPositionInfos;
		}
	}
}
