/*
 * Creates an AroundTheWorldAnticipatorActivator, and on start gives the environment's anticipator
 * activator the reel engine it needs for icon lookups.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game39;

namespace BRITEVEX.Machines.Slots.Games.Game39
{
	class AroundTheWorldAnticipatorActivatorComponent : AnticipatorActivatorComponent
	{
		protected override IReelAnimationActivator CreateAnticipatorActivator( SceneObject rootScene )
		{
			return new AroundTheWorldAnticipatorActivator();
		}

		protected override void OnStart()
		{
			GameEnvironment.AnticipatorActivator.Engine = GameEnvironment.ReelEngine;
		}
	}
}
