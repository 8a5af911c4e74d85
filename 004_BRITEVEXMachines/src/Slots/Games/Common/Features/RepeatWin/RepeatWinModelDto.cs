/*
 * Holds the repeat-win amounts and the trigger flag in readonly fields, with the list stored by
 * reference. One instance serves as both model and view DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.RepeatWin
{
	public class RepeatWinModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly List<double> RepeatWins;

		public readonly bool IsWinRepeatWin;

		public RepeatWinModelDto(List<double> repeatWins, bool isWinRepeatWin)
		{
			RepeatWins = repeatWins;
			IsWinRepeatWin = isWinRepeatWin;
		}
	}
}
