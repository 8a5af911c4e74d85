/*
 * Adds the snowball wild effect to regular spins through lazy state machine animations that share
 * the snowball component's activator.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game321
{
    internal class AllStarsChristmasRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly AllStarsChristmasSnowballAnimationComponent _snowballAnimationComponent;

        public AllStarsChristmasRegularSpinAnimationComponent(AllStarsChristmasSnowballAnimationComponent snowballAnimationComponent)
        {
            _snowballAnimationComponent = snowballAnimationComponent;
        }

        /// <summary>
        /// The stop animation is built lazily from each response r. The snowball plan, which uses
        /// the regular spun reels and rewrites r.ViewReels while being built, runs before the
        /// anticipation behaviour check.
        /// </summary>
        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(r => new SequenceAction(
                _snowballAnimationComponent.SnowballAnimationActivator.ActivateWildAnimation(r.ViewReels, StartGameResponse.SpinedReels),
                apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(),
                    GetRegularSoundModel())));
        }

        /// <summary>
        /// The idle-to-request transition first removes sticky wild entities and then runs the
        /// regular start-spin plan with the game's anticipation config.
        /// </summary>
        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            sm.IdleToMakeRequest.SetLazyAnimation(() => new SequenceAction(
                _snowballAnimationComponent.SnowballAnimationActivator.StopWildAnimation(),
                apb.BuildStartSpinPlan(GetRegularSpinConfig(), GetRegularSoundModel(),
                    GameEnvironment.GameConfig.AnticipationConfig)));
        }
    }
}
