/*
 * Replaces the inherited bonus animation with a BonusNoWinLineAction. It is built from the spin
 * response's view reels and win lines, the environment's reel engine, line model and line
 * renderer, and the regular spin config and win sound.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    internal class BonusAnimationComponent : BRITEVEX.Machines.Slots.Components.Actions.Animations.BonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // The animation name is the fixed string "repeated", so every bonus animation built
            // here uses the same name.
            return new BonusNoWinLineAction(GameEnvironment.ReelEngine,
                                            response.ViewReels,
                                            response.WinLines,
                                            GameEnvironment.LineModel,
                                            GameEnvironment.LineRenderObject,
                                            GetRegularSpinConfig(),
                                            "repeated",
                                            GetRegularSoundModel().GetWinSound());
        }
    }
}
