/*
 * Exposes the spin-stop-with-anticipation plan under the game's own Spin class, forwarding every
 * argument unchanged to the shared ActionPlans.Spin.AnticipationSpinStop.
 */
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
            public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
            {
                return ActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivators, sounds);
            }
        }
    }
}
