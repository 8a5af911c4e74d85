/*
 * Attaches a scatter animation to the transition from a stopped spin into the start of gift spins.
 */
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Bonus;

namespace BRITEVEX.Machines.Slots.Games.Game10
{
	internal class DeepSeekFreeSpinAnimationComponent : FreespinAnimationComponent
	{
		protected override void OnInitialize()
		{
			// Base setup runs first, so the transitions and builders it prepares exist before the
			// override below.
			base.OnInitialize();

			var gsm = GameEnvironment.GameStateMachine;
			var apb = GameEnvironment.GetActionPlanBuilder<RegularWildActionPlanBuilder>();

			// The animation is built lazily from the response passed at transition time, using the
			// RegularWildActionPlanBuilder.
			gsm.StopToBeginGiftSpin.SetLazyAnimation(r => CreateScatterAnimation(apb, r));
		}
	}
}
