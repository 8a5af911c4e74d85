using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal partial class EnchantedOzActionPlans
    {
        public partial class Spin
        {
            /// <summary>EnchantedOz stops its reels as the engine's anticipated stop does (anticipation on the
            /// reels its config names for the Witch and Wizard icons).</summary>
            public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
            {
                return ActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivators, sounds);
            }
        }
    }
}
