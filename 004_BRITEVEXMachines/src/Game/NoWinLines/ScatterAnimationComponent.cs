/*
 * Replaces the inherited scatter line animation with a ScatterNoWinLineAction. It is built from
 * the spin response's view reels and win lines, the environment's reel engine and line objects,
 * the regular spin config, the win and start-spin sounds, and the configured scatter icon ids.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    internal class ScatterAnimationComponent : BRITEVEX.Machines.Slots.Components.Animations.ScatterAnimationComponent
    {
        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Both sounds come from GetRegularSoundModel(), the same sound model used for regular
            // spins.
            return new ScatterNoWinLineAction(GameEnvironment.ReelEngine,
                                              response.ViewReels,
                                              response.WinLines,
                                              GameEnvironment.LineModel,
                                              GameEnvironment.LineRenderObject,
                                              GetRegularSpinConfig(),
                                              "repeated",
                                              GetRegularSoundModel().GetWinSound(),
                                              GetRegularSoundModel().GetStartSpinSound(),
                                              Params.ScatterIcons
                );
        }
    }
}
