/*
 * Carries a super-stack description with its resource path and the index of the engine it applies
 * to.
 */
using BRITEVEX.Machines.Slots.Games.Common.SuperStacks;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.SuperStack
{
	public class SuperStackFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly SuperStackDescription SuperStackDescription;
		public readonly string ResourcePath;
		public readonly int EngineIndex;

		public SuperStackFeatureModelDto(SuperStackDescription superStackDescription,
			string resourcePath,
			int engineIndex = 0)
		{
			SuperStackDescription = superStackDescription;
			ResourcePath = resourcePath;
			EngineIndex = engineIndex;
		}
	}
}
