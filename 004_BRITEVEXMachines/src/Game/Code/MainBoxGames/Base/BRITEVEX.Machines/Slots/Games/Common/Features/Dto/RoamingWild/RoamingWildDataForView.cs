/*
 * Describes roaming-wild moves, each from one icon location to another and carrying a multiplier.
 * The list of moves is wrapped as a feature DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RoamingWild
{
	public class MoveIconInfo
	{
		public readonly IIconLocation FromLocation;
		public readonly IIconLocation ToLocation;
		public readonly int Multiplier;

		public MoveIconInfo(IIconLocation fromLocation, IIconLocation toLocation, int multiplier)
		{
			FromLocation = fromLocation;
			ToLocation = toLocation;
			Multiplier = multiplier;
		}
	}

	/// <summary>
	/// Internal, and it keeps the caller's list itself, so later changes to that list show through.
	/// </summary>
	class RoamingWildModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly List<MoveIconInfo> MovingIcons;
		public RoamingWildModelDto(List<MoveIconInfo> movingIcons)
		{
			MovingIcons = movingIcons;
		}
	}
}
