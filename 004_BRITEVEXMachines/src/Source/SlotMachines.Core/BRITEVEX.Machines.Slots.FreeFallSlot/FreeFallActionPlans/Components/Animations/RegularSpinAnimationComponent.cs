/*
 * Attaches this slot's animations to the FreeFall state machine during initialization. The base
 * animations are set up first. Then the two transitions between regular spin and Respin get lazily
 * built animations from the FreeFall action plan builder, and the regular-spin-to-idle animation
 * is cleared.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations
{
    internal class RegularSpinAnimationComponent : Machines.Slots.Components.Animations.RegularSpinAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            var jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;

            var japb = GameEnvironment.GetActionPlanBuilder<FreeFallActionPlanBuilder>();

            jsm.RegularSpinToRespin.SetLazyAnimation(r => GetRegularSpinToRespinLineAnimation(japb, r.WinLines, r.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel()));
            // The bang animation uses the win lines and reels of the previous response held by the
            // Respin state, plus the view reels of the new response.
            jsm.RespinToRegularSpin.SetLazyAnimation(r => japb.BuildBangAnimation(jsm.Respin.PreviousResponse.WinLines, jsm.Respin.PreviousResponse.ViewReels, r.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel()));

            jsm.RegularSpinToIdle.Animation = null;
        }

        private AbstractIntervalAction GetRegularSpinToRespinLineAnimation(FreeFallActionPlanBuilder ffapb, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // In autospin mode the autospin line animation is built; otherwise the regular line
            // animation is built. Both get the same win lines, reels, config and sounds.
            return !GameEnvironment.SlotState.IsAutospins ? ffapb.BuildRegularLineAnimation(winLines, viewReels, config, sounds) : ffapb.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
        }
    }
}
