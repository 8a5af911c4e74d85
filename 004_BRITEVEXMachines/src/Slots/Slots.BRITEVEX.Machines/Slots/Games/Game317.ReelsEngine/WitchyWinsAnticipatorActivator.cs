/*
 * Builds the Game317 anticipation activator. It finds the "anticipators" and "anticipators_bg"
 * containers by breadth-first search of the root scene and wraps a per-column
 * MultipleAnticipatorActivator for each container in one composite, so the foreground and
 * background layers are driven together. Animation names come from the anticipation icons in the
 * game config.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
namespace BRITEVEX.Machines.Slots.Games.Game317
{
	internal class WitchyWinsAnticipatorActivatorComponent : AnticipatorActivatorComponent
	{
		protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
		{
			var anims = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
			// The containers are stored in the inherited properties before the activators that use
			// them are built.
			AnticipatorsContainer = rootScene.BFSearch<SceneObject>("anticipators");
			AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
			return new CompositeReelAnimationActivator(new IReelAnimationActivator[]
						  {
							new MultipleAnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, anims),
							new MultipleAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, anims)
						  });
		}
	}
}
