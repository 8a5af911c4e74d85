/*
 * Extends the regular spin animation so that, after each regular or auto spin, the emerald panel's
 * add-emeralds animation plays before the usual line animation. When the bonus counts as won, an
 * empty action takes its place. Both overrides use the same bonus check on the response's view
 * reels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.GameStateMachine;
using ReelsEngine.GameStateMachine.Plans;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly EnchantedOzEmeraldPanelComponent _panelComponent;

        public EnchantedOzRegularSpinAnimationComponent(EnchantedOzEmeraldPanelComponent panelComponent)
        {
            _panelComponent = panelComponent;
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            // SequenceAction runs the emerald step to completion before the base line animation
            // starts.
            return new SequenceAction(
                !CheckIfBonusWon(response.ViewReels)
                    ? _panelComponent.BuildAddEmeraldsAction(response)
                    : new EmptyAction(),
                base.CreateLineAnimation(apb, response, soundModelFactory));
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            return new SequenceAction(
                !CheckIfBonusWon(response.ViewReels)
                    ? _panelComponent.BuildAddEmeraldsAction(response)
                    : new EmptyAction(),
                base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory));
        }

        /// <summary>
        /// Counts reels showing draw index 0 or 12 at least once; the bonus counts as won only when
        /// exactly 3 reels match. For example, 2 or 4 matching reels return false, so emeralds are
        /// still added.
        /// </summary>
        private bool CheckIfBonusWon(IEnumerable<List<int>> viewReels)
        {
            return viewReels.Count(r => r.Contains(0) || r.Contains(12)) == 3;
        }
    }
}
