/*
 * On initialization, replaces the environment's action plan builder with the respin builder,
 * passing the environment's reel engine, line objects and activators, the wild and scatter icons
 * from Params, an empty animation name, and the scene object with id "bonus_respins" as the popup.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine;
using ReelsEngine.BaseGame;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game296
{
	internal class SoaringSpinsActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new SoaringSpinsActionPlanBuilder(
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				(FastString)string.Empty,
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new BaseWildEnumerator(1),
				GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>("bonus_respins")
				);
		}
	}
}
