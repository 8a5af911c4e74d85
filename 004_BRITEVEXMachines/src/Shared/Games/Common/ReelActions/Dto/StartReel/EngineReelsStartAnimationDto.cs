/*
 * Immutable bundle for starting the reels of one reel engine: per-reel start records plus the
 * engine, an animation activator and the anticipation config that consumers read together.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel
{
    public class EngineReelsStartAnimationDto
    {
        /// <summary>
        /// The list reference is kept as passed, so its order is whatever order the caller built.
        /// </summary>
        public readonly IReadOnlyList<ReelStartAnimationInfo> ReelStartAnimations;
        public readonly ReelsEngine.ReelEngine ReelEngine;
        public readonly ReelsEngine.IReelAnimationActivator AnticipatorActivator;
        public readonly ReelsEngine.BaseGame.Config.IAnticipationConfig AnticipationConfig;

        public EngineReelsStartAnimationDto(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimations, ReelsEngine.ReelEngine reelEngine, ReelsEngine.IReelAnimationActivator anticipatorActivator, ReelsEngine.BaseGame.Config.IAnticipationConfig anticipationConfig)
        {
            ReelStartAnimations = reelStartAnimations;
            ReelEngine = reelEngine;
            AnticipatorActivator = anticipatorActivator;
            AnticipationConfig = anticipationConfig;
        }
    }
}
