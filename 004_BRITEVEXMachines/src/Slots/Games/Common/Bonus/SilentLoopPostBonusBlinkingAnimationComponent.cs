/*
 * After a bonus, the return to idle plays a repeating, silent-looping blink of the response's
 * winning lines. During autospins or free spins, a zero delay is used, so play continues without
 * the blink.
 */
using Evtero;
using ReelsEngine;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Common.Bonus
{
    internal class SilentLoopPostBonusBlinkingAnimationComponent:BonusAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            var gsm = GameEnvironment.GameStateMachine;
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
            // The choice is made when the transition fires, so it reflects the slot state at that
            // moment and not at setup.
            gsm.BonusToIdle.SetLazyAnimation(r => GameEnvironment.SlotState.IsAutospins || GameEnvironment.SlotState.IsFreespins?new DelayAction(0):CreatePostBonusAnimation(apb, r));
        }

        /// <summary>
        /// Builds the blink from the response's view reels and win lines, with the regular spin
        /// config, the "repeated" animation name and the regular win sound. Subclasses can override
        /// it to use a different action.
        /// </summary>
        protected virtual AbstractIntervalAction CreatePostBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SilentLoopPostBonusBlinkingLineAction(GameEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, GetRegularSpinConfig(),
                (FastString)"repeated", GetRegularSoundModel().GetWinSound());
        }
    }


}
