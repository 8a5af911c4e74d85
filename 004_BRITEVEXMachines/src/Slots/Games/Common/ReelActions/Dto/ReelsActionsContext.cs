/*
 * Bundles the anticipation config, the reel engine, the animation activator, the spin config and
 * the sound model into one object, so reel action code can be handed a single context. The
 * readonly fields fix which instances are held, not their state, and null arguments are stored as
 * given.
 */
using ReelsEngine;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto
{
    public class ReelsActionsContext
    {
        public readonly IAnticipationConfig AnticipationConfig;
        public readonly ReelEngine ReelEngine;
        public readonly IReelAnimationActivator AnticipatorActivator;
        public readonly ISpinConfig SpinConfig;
        public readonly IReelSoundModel SoundModel;

        public ReelsActionsContext(IAnticipationConfig anticipationConfig, ReelEngine reelComp, IReelAnimationActivator anticipationReelsAnimActivator, ISpinConfig regularSpinconfig, IReelSoundModel regularSoundModel)
        {
            AnticipationConfig = anticipationConfig;
            ReelEngine = reelComp;
            AnticipatorActivator = anticipationReelsAnimActivator;
            SpinConfig = regularSpinconfig;
            SoundModel = regularSoundModel;
        }
    }
}
