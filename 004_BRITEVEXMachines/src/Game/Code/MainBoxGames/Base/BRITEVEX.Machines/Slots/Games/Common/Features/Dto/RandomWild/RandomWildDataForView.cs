/*
 * Lists the random wilds placed in a spin, each with its trigger icon id, icon position, reel
 * index and line index.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RandomWild
{
	public class RandomWildFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly RandomWildInfo[] RandomWildInfos;

		
		public RandomWildFeatureModelDto(List<RandomWildInfo> randomWildFeatures)
		{
			// ToArray takes a snapshot, so later changes to the caller's list do not affect the
			// DTO. A null list throws here.
			RandomWildInfos = randomWildFeatures.ToArray();
		}
	}

	public class RandomWildInfo
	{
		public readonly int TriggerIconId;
		public readonly int IconPosition;
		public readonly int ReelIndex;
		public readonly int LineIndex;

		public RandomWildInfo(int triggerIconId, int iconPosition, int reelIndex, int lineIndex)
		{
			TriggerIconId = triggerIconId;
			IconPosition = iconPosition;
			ReelIndex = reelIndex;
			LineIndex = lineIndex;
		}
	}
}
