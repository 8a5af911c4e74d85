/*
 * Builds the bonus-trigger animation for this game. Outside free spins it plays the fireworks
 * alongside the default bonus icon animation, then stops the icon animations and the fireworks
 * together. During free spins it returns only the default animation.
 */
using ReelsEngine.BaseGame;
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomBonusAnimationComponent : BonusAnimationComponent
    {
        /// <summary>
        /// Symbol index that marks a bonus icon in the view reels.
        /// </summary>
        private const int BonusIconIndex = 0;

        private readonly BarBoomFireworksComponent _fireworksComponent;

        public BarBoomBonusAnimationComponent(BarBoomFireworksComponent fireworksComponent)
        {
            _fireworksComponent = fireworksComponent;
        }

        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            AbstractIntervalAction bonusIconDefaultAnimation = base.CreateBonusAnimation(apb, response);
            AbstractIntervalAction fireworksAnim = _fireworksComponent.BuildFirstFireworksAnimation();
            float fireworksAnimDuration = fireworksAnim.Duration;
            // Outside free spins the icon animation is given the fireworks duration, so both
            // parallel branches end together before the stop step runs.
            if(!GameEnvironment.SlotState.IsFreespins)
            {
                return new SequenceAction(
                    new ParallelAction(fireworksAnim, new TimedAction(bonusIconDefaultAnimation, fireworksAnimDuration)),
                    CreateStopAllAnimAction(response.ViewReels));
            }
            return bonusIconDefaultAnimation;
        }

        private AbstractIntervalAction CreateStopAllAnimAction(IList<List<int>> viewReels)
        {
            // For each reel showing the bonus icon, this stops the animation at the first row
            // holding it. For example, reels [3,0,5], [1,2,4] and [0,0,7] stop reel 0 at row 1 and
            // reel 2 at row 0.
            var animations = viewReels.Where(reel => reel.Contains(BonusIconIndex))
                .Select(reel => Line.StopAnimationOnIcon(GameEnvironment.ReelEngine, viewReels.IndexOf(reel), reel.IndexOf(BonusIconIndex)))
                .ToList<AbstractIntervalAction>();
            animations.Add(_fireworksComponent.BuildStopFireworksAnimation());
            return new ParallelAction(animations);
        }
    }
}
