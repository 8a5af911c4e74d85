/*
 * Wraps a read-only list of per-engine DTOs as a single DTO that serves as both a feature model
 * DTO and a view DTO.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine
{
	public class MultiEngineDto<T> : IFeatureModelDto, IFeatureViewDto where T : IFeatureModelDto, IFeatureViewDto
	{
		public readonly IReadOnlyList<T> Dtos;

		public MultiEngineDto(IReadOnlyList<T> dtos)
		{
			Dtos = dtos;
		}
	}
}
