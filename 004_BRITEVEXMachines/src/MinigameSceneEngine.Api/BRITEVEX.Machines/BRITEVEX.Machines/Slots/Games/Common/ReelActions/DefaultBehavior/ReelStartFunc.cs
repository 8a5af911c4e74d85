/*
 * Delegate that builds start actions for a reel from the engine start DTO and the start infos of
 * the previous, current and next reels, returning an array of interval action builders.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior
{
    public delegate IIntervalActionBuilder[] ReelStartFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto,
                                                     ReelStartAnimationInfo previousReelStartAnimationInfo,
                                                     ReelStartAnimationInfo currentReelStartAnimationInfo,
                                                     ReelStartAnimationInfo nextReelStartAnimationInfo);
}
