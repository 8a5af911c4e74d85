/*
 * Wires free-spin animations onto the game state machine and supplies the scatter animation for
 * regular spins. The end of free spins clears drawn lines, then stops wild animations. The
 * bonus-to-free-spin transition builds its scatter animation lazily from the response, using
 * free-spin config and sounds.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoFreespinAnimationComponent : FreespinAnimationComponent
	{
		protected override void OnInitialize()
		{
			base.OnInitialize();

			var stateMachine = GameEnvironment.GameStateMachine;
			// The builder is fetched once here and captured by both actions, so it must already be
			// in the environment when this initializes.
			var hhapb = GameEnvironment.GetActionPlanBuilder<HippieHippoActionPlanBuilder>();

			stateMachine.EndOfFreeSpins.EnterAction = new SequenceAction(
				new FuncAction(GameEnvironment.LineRenderObject.DrawableLines.Clear, true),
				hhapb.BuildStopWildAnimations());

			stateMachine.BonusToBeginFreeSpin.SetLazyAnimation<BonusToBeginFreeSpin<SpinResponseEx>>(
				r => hhapb.BuildScatterLineAnimation(false, GameEnvironment.SlotState.IsFreespins, r.WinLines, r.ViewReels,
					GameEnvironment.GameConfig.FreeSpinConfig,
					GameEnvironment.GameConfig.AnticipationConfig,
					GameEnvironment.FreeSpinSoundModel));
		}

		protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb,
			SpinResponseEx response)
		{
			var apbTyped = (HippieHippoActionPlanBuilder)apb;
			// The flag is true when the first scatter icon shows on three or more reels. This path
			// uses regular spin config and sounds.
			return apbTyped.BuildScatterLineAnimation(response.ViewReels.Count(r => r.Contains(Params.ScatterIcons[0])) >= 3, GameEnvironment.SlotState.IsFreespins,
				response.WinLines, response.ViewReels,
				GetRegularSpinConfig(),
				GameEnvironment.GameConfig.AnticipationConfig,
				GetRegularSoundModel());
		}
	}
}
