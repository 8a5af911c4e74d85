/*
 * Reel action source that keeps blink-icon sounds but turns acceleration sound off. The checks for
 * both playing and stopping the acceleration sound always answer false.
 */
using Core.Utils;

using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsActionCommands;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.CustomBehavior
{
	public class NoAccelerationSoundReelsActionSourceComponent : ReelsActionSourceComponent
	{
        protected override IIntervalActionBuilder[] BlinkIconsFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, 
			ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
		{
			// Blink actions are built from the current reel's stop info alone, with sound on and
			// rightToLeft set. The previous and next reels are not consulted.
			return new GetBlinkIconSoundActionCommand(currentReelStopAnimationInfo, playSound: true, rightToLeft: true).GetCommandResult();
        }

        protected override bool IsNeedToPlayAccelerationSound(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo currentReelStopAnimationInfo)
        {
	        return false;
        }

        protected override bool IsNeedToStopAccelerationSound(ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
	        return false;
        }
	}
}
