/*
 * Carries the shared reel action settings plus the linear cell indexes to start or to stop. The
 * icon data builder fills only one of the two lists per context and leaves the other null, so
 * readers must use the list that matches the phase.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels
{
    public class IconReelsActionsContext : ReelsActionsContext
    {
        public readonly List<int> StartReelsIndexes;
        public readonly List<int> StopReelsIndexes;

        public IconReelsActionsContext(IAnticipationConfig anticipationConfig, ReelEngine reelEngine, IReelAnimationActivator anticipatorActivator, ISpinConfig spinConfig, IReelSoundModel soundModel, List<int> startReelsIndexes = null, List<int> stopReelsIndexes = null) : base(anticipationConfig, reelEngine, anticipatorActivator, spinConfig, soundModel)
        {
            StartReelsIndexes = startReelsIndexes;
            StopReelsIndexes = stopReelsIndexes;
        }
    }
}
