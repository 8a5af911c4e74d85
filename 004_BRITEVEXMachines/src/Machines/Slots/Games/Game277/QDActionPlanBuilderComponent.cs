/*
 * Installs QueenDesertActionPlanBuilder as the environment's action plan builder during
 * initialization, wiring it to the engine, renderers, activators, slot state and config.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game277;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game277 {
	public class QueenDesertActionPlanBuilderComponent : ActionPlanBuilderComponent {
		protected override void OnInitialize() {
			// An empty animation name is passed, so the builder's animationName lookups use that
			// empty name.
			GameEnvironment.ActionPlanBuilder =
				new QueenDesertActionPlanBuilder(
					GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator,
					GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1), GameEnvironment.SlotState,
					GameEnvironment.GameConfig
				);
		}
	}
}
