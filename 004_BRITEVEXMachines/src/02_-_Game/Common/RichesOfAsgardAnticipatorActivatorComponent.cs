/*
 * Builds the anticipator activator for this game. It finds the "anticipators" and
 * "anticipators_bg" scene objects under the root by breadth-first search and stores them in the
 * base-class containers. It then wraps one AnticipatorActivator per container in a
 * CompositeReelAnimationActivator.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardAnticipatorActivatorComponent : AnticipatorActivatorComponent
	{
		protected override IReelAnimationActivator CreateAnticipatorActivator(Evtero.Scene.SceneObject rootScene)
		{
			var nameConvention = new RichesOfAsgardAnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);

			AnticipatorsContainer = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators");
			AnticipatorsBgContainer = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators_bg");

			// Both activators share the same name convention, built from the configured
			// anticipation icons, and the same Params.SlotColumns.
			return new CompositeReelAnimationActivator(new IReelAnimationActivator[]
			                                           {
				                                           new AnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, nameConvention),
				                                           new AnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, nameConvention)
			                                           });
		}
	}
}
