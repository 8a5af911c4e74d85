/*
 * Groups the per-reel stop descriptions of one reel engine with that engine, its anticipation
 * animation activator and its anticipation config. Each stop step in
 * IconReelsActionSourceComponent receives it as its first argument, and the list is stored by
 * reference, not copied.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel
{
    public class EngineReelsStopAnimationDto
    {
        public readonly IReadOnlyList<ReelStopAnimationInfo> ReelStopAnimations;
        public readonly ReelEngine ReelEngine;
        public readonly IReelAnimationActivator AnticipatorActivator;
        public readonly IAnticipationConfig AnticipationConfig;

        public EngineReelsStopAnimationDto(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelEngine reelEngine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig anticipationConfig)
        {
            ReelStopAnimations = reelStopAnimations;
            ReelEngine = reelEngine;
            AnticipatorActivator = anticipatorActivator;
            AnticipationConfig = anticipationConfig;
        }
    }
}
