/*
 * Describes a nudging-wild outcome. There is a flag for whether any expanding icons exist on the
 * slot and another for whether all reels have them. There is also one entry per affected reel,
 * holding the reel number, the nudging icon id and the nudge animation data for that reel.
 */
using BRITEVEX.Machines.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NudgingWild
{
	/// <summary>
	/// A value type pairing a nudging state with an animation index, so each copy is independent of
	/// the original.
	/// </summary>
	public struct ReelAnimDataContainer
	{		
		public readonly NudgingState NudgingState;
		public readonly int NudgingAnimIndex;
		
		public ReelAnimDataContainer(NudgingState nudgingState, int nudgingAnimIndex)
		{			
			NudgingState = nudgingState;
			NudgingAnimIndex = nudgingAnimIndex;
		}
	}

	public class NudgingWildFeatureDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly NudgingWildReelInfo[] ReelInfos;
		public readonly bool SlotHasAnyExpandingIcons;
		public readonly bool AllReelsHasExpandingIcons;

		public NudgingWildFeatureDto(NudgingWildReelInfo[] reelInfos, bool slotHasAnyExpandingIcons, bool allReelsHasExpandingIcons)
		{
			ReelInfos = reelInfos;
			SlotHasAnyExpandingIcons = slotHasAnyExpandingIcons;
			AllReelsHasExpandingIcons = allReelsHasExpandingIcons;
		}
	}

	public class NudgingWildReelInfo
	{
		public readonly ReelIconInfo ReelData;
		public readonly ReelAnimDataContainer ReelAnimData;			

		public NudgingWildReelInfo(int reelNumber, int nudgingIconId, ReelAnimDataContainer reelAnimData)
		{
			// Builds the reel's ReelIconInfo from the raw reel number and icon id instead of
			// taking a ready-made one.
			ReelData = new ReelIconInfo(reelNumber, nudgingIconId);
			ReelAnimData = reelAnimData;
		}
	}
}
