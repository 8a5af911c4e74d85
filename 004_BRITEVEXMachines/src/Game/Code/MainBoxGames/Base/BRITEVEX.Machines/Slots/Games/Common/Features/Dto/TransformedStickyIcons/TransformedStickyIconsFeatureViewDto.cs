/*
 * Holds the icon sets for one transformed-sticky step: current sticky icons, icons no longer
 * sticky, new sticky icons, sticky icons to animate and sticky icons in win lines. It is a
 * view-only DTO.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.TransformedStickyIcons
{
	public class TransformedStickyIconsFeatureViewDto : IFeatureViewDto
	{
		public readonly IReadOnlyList<ReelLinePositionIconInfo> StickyIcons;
		public readonly IReadOnlyList<ReelLinePositionIconInfo> UnstickyIcons;
		public readonly IReadOnlyList<ReelLinePositionIconInfo> NewStickyIcons;
		public readonly IReadOnlyList<ReelLinePositionIconInfo> StickyIconsToAnim;
		public readonly IReadOnlyList<ReelLinePositionIconInfo> StickyInWinLines;

		/// <summary>
		/// newStickyIcons is optional and last, so its position differs from the field order.
		/// </summary>
		public TransformedStickyIconsFeatureViewDto(IReadOnlyList<ReelLinePositionIconInfo> stickyIcons,
			IReadOnlyList<ReelLinePositionIconInfo> unstickyIcons,
			IReadOnlyList<ReelLinePositionIconInfo> stickyIconsToAnim,
			IReadOnlyList<ReelLinePositionIconInfo> stickyInWinLines, IReadOnlyList<ReelLinePositionIconInfo> newStickyIcons = null)
		{
			StickyIcons = stickyIcons;
			UnstickyIcons = unstickyIcons;
			StickyIconsToAnim = stickyIconsToAnim;
			StickyInWinLines = stickyInWinLines;
			// Only NewStickyIcons is replaced by an empty array when null. The other four lists
			// are kept as given and may be null.
			NewStickyIcons = newStickyIcons ?? Array.Empty<ReelLinePositionIconInfo>();
		}
	}
}
