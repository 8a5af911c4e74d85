/*
 * Delegate that builds stop actions for a reel from the engine stop DTO and the stop infos of the
 * previous, current and next reels, returning interval action builders as an array.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior
{
    public delegate IIntervalActionBuilder[] ReelStopFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto,
                                                    ReelStopAnimationInfo previousReelStopAnimationInfo,
                                                    ReelStopAnimationInfo currentReelStopAnimationInfo,
                                                    ReelStopAnimationInfo nextReelStopAnimationInfo);
}
