/*
 * Installs this game's action plan builder when the component initialises, passing the shared
 * engine, line and activator objects, an empty animation name, and a wild enumerator sized by
 * Params.WildSize.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Common.Sounds;
using BRITEVEX.Machines.Slots.Components;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new MadeOfLuckActionPlanBuilder(GameEnvironment.ReelEngine, 
				GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
				"",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize));

			// The builder never stops the bonus icon's sound; here it is added as a child of the
			// tickable object.
			var scatter = GameEnvironment.IconModel.GetIconSound(App1Constants.KATBonusIconID);
			GameEnvironment.TickableObject.AddChild(scatter);
		}
	}
}
