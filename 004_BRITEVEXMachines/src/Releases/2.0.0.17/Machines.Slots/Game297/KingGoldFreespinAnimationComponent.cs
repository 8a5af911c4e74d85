/*
 * Replaces the lazy animations of three game state machine transitions after the base
 * initialization has run.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Actions;
	using Evtero.Scene;

	using ReelsEngine.BaseGame;
	using static ReelsEngine.BaseGame.ActionPlans;
	using ReelsEngine.BaseGame.StateMachine.Transitions;

	using BRITEVEX.Machines.Networking.Model;
	using BRITEVEX.Machines.Slots.Components.Animations;

	internal class KingGoldFreespinAnimationComponent : FreespinAnimationComponent
	{
		protected override void OnInitialize()
		{
			base.OnInitialize();

			var machine = GameEnvironment.GameStateMachine;
			var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

			// Moving from the request to the start of gift spins plays the anticipation behaviour,
			// built from the response reels and the anticipation and free spin configs.
			machine.MakeRequestToStopBeginGift.SetLazyAnimation(
				r => apb.CheckAnticipationsBehavior(
					r.ViewReels,
					GameEnvironment.GameConfig.AnticipationConfig,
					GameEnvironment.GameConfig.FreeSpinConfig,
					GameEnvironment.FreeSpinSoundModel));

			// Ending regular or gift free spins plays the free spin animation and then clears the
			// drawn win lines, run in sequence in that order.
			machine.StopToEndFreeSpin.SetLazyAnimation(r => new SequenceAction(CreateFreeSpinAnimation(apb, r), Line.ClearLines(GameEnvironment.LineRenderObject)));
			machine.StopToEndGiftFreeSpin.SetLazyAnimation(r => new SequenceAction(CreateFreeSpinAnimation(apb, r), Line.ClearLines(GameEnvironment.LineRenderObject)));
		}
	}
}
