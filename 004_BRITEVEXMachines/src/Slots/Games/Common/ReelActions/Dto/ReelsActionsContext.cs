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

        public ReelsActionsContext(IAnticipationConfig anticipationConfig, ReelEngine reelEngine, IReelAnimationActivator anticipatorActivator, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            AnticipationConfig = anticipationConfig;
            ReelEngine = reelEngine;
            AnticipatorActivator = anticipatorActivator;
            SpinConfig = spinConfig;
            SoundModel = soundModel;
        }
    }
}
