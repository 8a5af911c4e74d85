/*
 * Describes one animation step for one jackpot: the state to apply, an optional reel position, and
 * a state name used only by Restore, which defaults to empty. When a position is set, the action
 * source attaches and moves the instance.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationInfo
    {
        public readonly int JackpotId;
        public readonly string AnimationStateName;
        public readonly JackpotAnimationState AnimationState;
        public readonly ReelLinePositionIconInfo AnimationPosition;

        public JackpotWinAnticipationInfo(int jackpotId, 
                                          JackpotAnimationState animationState, 
                                          ReelLinePositionIconInfo animationPosition = null, 
                                          string animationStateName = @"")
        {
            JackpotId = jackpotId;
            AnimationState = animationState;
            AnimationPosition = animationPosition;
            AnimationStateName = animationStateName;
        }
    }
}
