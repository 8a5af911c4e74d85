/*
 * Supplies the anticipation activator and, on start, gives it the reel engine that its icon
 * lookups need.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal class MadeOfLuckAnticipatorActivatorComponent : AnticipatorActivatorComponent
	{
		protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
		{
			return new MadeOfLuckAnticipatorActivator();
		}

		protected override void OnStart()
		{
			GameEnvironment.AnticipatorActivator.Engine = GameEnvironment.ReelEngine;
		}
	}
}
