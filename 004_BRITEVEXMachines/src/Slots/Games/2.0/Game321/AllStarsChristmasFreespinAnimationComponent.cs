/*
 * Adds the snowball wild effect to free spins. It uses the activator from the shared snowball
 * component.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game321
{
    internal class AllStarsChristmasFreespinAnimationComponent : FreespinAnimationComponent
    {
        private readonly AllStarsChristmasSnowballAnimationComponent _snowballAnimationComponent;

        public AllStarsChristmasFreespinAnimationComponent(AllStarsChristmasSnowballAnimationComponent snowballAnimationComponent)
        {
            _snowballAnimationComponent = snowballAnimationComponent;
        }

        /// <summary>
        /// The snowball animation for the current view runs first, with the free-spin reels as the
        /// source of replacement icons. It also rewrites current.ViewReels while the plan is built,
        /// and then the inherited stop animation follows.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            return new SequenceAction(
                _snowballAnimationComponent.SnowballAnimationActivator.ActivateWildAnimation(current.ViewReels, StartGameResponse.FreeSpinsReels),
                base.MakeRequestToStopFreeSpinsAnimation(apb, current, previous));
        }

        /// <summary>
        /// Sticky wild entities are removed before the inherited start-spin animation, so the
        /// previous spin's wilds are cleared.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            return new SequenceAction(
                _snowballAnimationComponent.SnowballAnimationActivator.StopWildAnimation(),
                base.CreateStartSpinAnimation(apb, spinConfig));
        }
    }
}
