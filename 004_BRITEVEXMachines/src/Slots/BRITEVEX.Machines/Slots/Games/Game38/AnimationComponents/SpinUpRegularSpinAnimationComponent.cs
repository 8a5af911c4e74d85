/*
 * Replaces only the idle-to-request start animation, so the regular spin start plan uses the
 * regular spin config, sound model and anticipation config.
 */
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpRegularSpinAnimationComponent : RegularSpinAnimationComponent
	{
		protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
		{
			// The lambda runs when the transition fires, so the plan is built then.
			sm.IdleToMakeRequest.SetLazyAnimation(
				() => apb.BuildStartSpinPlan(
					GameEnvironment.GameConfig.RegularSpinConfig, 
					GetRegularSoundModel(), 
					GameEnvironment.GameConfig.AnticipationConfig));
		}
	}
}
