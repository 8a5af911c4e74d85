/*
 * Supplies MadeOfLuckWildActivator as the game's wild activator and, on start, gives it the reel
 * engine that its visibility changes use.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckWildActivatorComponent : RenderTargetWildActivatorComponent
	{
		protected override IReelAnimationActivator CreateWildActivator(SceneObject renderer, SceneObject[] wilds)
		{
			return new MadeOfLuckWildActivator(renderer, wilds);
		}

		protected override void OnStart()
		{
			GameEnvironment.WildActivator.Engine = GameEnvironment.ReelEngine;
		}
	}
}
