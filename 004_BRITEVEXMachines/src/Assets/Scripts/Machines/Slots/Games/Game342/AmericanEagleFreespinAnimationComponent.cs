/*
 * After the base setup, replaces the animation on the bonus-to-begin-free-spin transition with a
 * fresh empty action, so that transition plays nothing. Base runs first, so this setting is the
 * one kept.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleFreespinAnimationComponent : FreespinAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.GameStateMachine.BonusToBeginFreeSpin.SetLazyAnimation(r => new EmptyAction());
        }
    }
}
