/*
 * Builds a HidingRenderTargetWildActivator from the renderer and wild nodes. On start, it assigns
 * the environment's reel engine to the wild activator.
 */
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components
{
	class HidingWildActivatorComponent : RenderTargetWildActivatorComponent
	{
		protected override IReelAnimationActivator CreateWildActivator(ControlNode renderer, ControlNode[] wilds)
		{
			var hidingWildActivator = new HidingRenderTargetWildActivator(renderer, wilds);
			return hidingWildActivator;
		}

		protected override void OnStart()
		{
			GameEnvironment.WildActivator.Engine = GameEnvironment.ReelEngine;
		}
	}
}
