/*
 * Builds the scatter line animation through the game's own action plan builder. It passes a flag
 * for the first scatter icon showing on three or more reels, plus whether free spins are active.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoScatterAnimationComponent : ScatterAnimationComponent
	{
		protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb,
			SpinResponseEx response)
		{
			var apbTyped = (HippieHippoActionPlanBuilder)apb;
			// The cast throws InvalidCastException if the environment holds any other builder
			// type.
			return apbTyped.BuildScatterLineAnimation(response.ViewReels.Count(r => r.Contains(Params.ScatterIcons[0])) >= 3, GameEnvironment.SlotState.IsFreespins,
				response.WinLines, response.ViewReels,
				GetRegularSpinConfig(),
				GameEnvironment.GameConfig.AnticipationConfig,
				GetRegularSoundModel());
		}
	}
}
