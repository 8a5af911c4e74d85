/*
 * Works out, per configured row, which single icon should be anticipated and which earlier
 * anticipation should be withdrawn. For each row it gathers the current response's icons at the
 * row's positions and removes sticky icons; exactly one remaining icon is marked true. If none
 * remain and a previous response exists, the same check runs on the previous response, and if that
 * row had exactly one non-sticky icon, the current icon at that position is marked false.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.LastIconInRowAnticipation
{
	internal class LastIconInRowAnticipationDataBuilder : FeatureDataBuilderBase
	{
		private readonly Dictionary<int, int[]> _iconsRows;

		public LastIconInRowAnticipationDataBuilder(Dictionary<int, int[]> iconsRows) {
			_iconsRows = iconsRows;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext) {
			var currentIcons = GetIconsByResponse(featureContext.CurrentResponse);
			var previousIcons = GetIconsByResponse(featureContext.PreviousResponse);

			var currentSticky = new HashSet<ReelLinePositionIconInfo>(featureContext.CurrentResponse.StickyIcons.StickyIcons);
			var anticipatedIconPositions = new Dictionary<ReelLinePositionIconInfo, bool>();
			// Rows are looked up by index from 0 to Count - 1, so the dictionary keys must be
			// consecutive integers starting at 0.
			for (int row = 0; row < _iconsRows.Count; row++) {
				var rowIcons = new HashSet<ReelLinePositionIconInfo>(currentIcons.Where(iconInfo => _iconsRows[row].Contains(iconInfo.Position)));
				rowIcons.ExceptWith(currentSticky);
				// Example: a row of positions 0, 1 and 2 with non-sticky icons only at 2 yields
				// position 2 marked true; two or more non-sticky icons give no entry.
				if (rowIcons.Count == 1) {
					anticipatedIconPositions.Add(rowIcons.First(), true);
				}
				else if (rowIcons.Count == 0 && featureContext.PreviousResponse != null) {
					var previousRowIcons = new HashSet<ReelLinePositionIconInfo>(previousIcons.Where(iconInfo => _iconsRows[row].Contains(iconInfo.Position)));
					var previousRowSticky = new HashSet<ReelLinePositionIconInfo>(featureContext.PreviousResponse.StickyIcons.StickyIcons.Where(iconInfo => _iconsRows[row].Contains(iconInfo.Position)));
					previousRowIcons.ExceptWith(previousRowSticky);
					if (previousRowIcons.Count == 1) {
						var disablePosition = previousRowIcons.First().Position;
						// First throws InvalidOperationException if the current response has no
						// icon at that position.
						anticipatedIconPositions.Add(currentIcons.First(iconInfo => iconInfo.Position == disablePosition), false);
					}
				}
			}
			return new LastIconInRowDto(anticipatedIconPositions);
		}

		/// <summary>
		/// Model and view DTO are the same object, passed through unchanged.
		/// </summary>
		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto) {
			return (LastIconInRowDto)featureModelDto;
		}

		private static IReadOnlyList<ReelLinePositionIconInfo> GetIconsByResponse(SpinResponseEx response) {
			// A null response yields an empty list, so the first spin with no previous response
			// produces no previous icons.
			return response != null ? response.Icons : new List<ReelLinePositionIconInfo>();
		}
	}
}
