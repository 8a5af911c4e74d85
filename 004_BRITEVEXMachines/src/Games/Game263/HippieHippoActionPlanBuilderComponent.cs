/*
 * Replaces the environment's action plan builder with a HippieHippoActionPlanBuilder when the
 * component initializes. The builder gets the environment's reel, line, render and activator
 * objects, the wild and scatter icon lists, and the scatter minigame component injected here.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		private readonly HippieHippoScatterMinigameComponent _minigameComponent;

		public HippieHippoActionPlanBuilderComponent(HippieHippoScatterMinigameComponent minigameComponent)
		{
			_minigameComponent = minigameComponent;
		}

		protected override void OnInitialize()
		{
			// Params.ScatterIcons must hold at least one entry, or the index throws and no builder
			// is assigned.
			GameEnvironment.ActionPlanBuilder = new HippieHippoActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
				Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(3), _minigameComponent, 1,
				Params.ScatterIcons[0], string.Empty);
		}
	}
}
