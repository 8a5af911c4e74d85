/*
 * Runs the SceneObjectsOptimizer shared-decoder pass over both anticipator backgrounds and
 * borders, so video sprites with the same video name share one decoder. Both methods are explicit
 * interface members, reachable only through IAnticipatorOptimizer.
 */
using System.Collections.Generic;
using Evtero.Scene;
using SceneObjectsOptimizer = BRITEVEX.Machines.SceneObjectsOptimizer;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
	internal class AllAnticipatorsOptimizer : IAnticipatorOptimizer
	{
		void IAnticipatorOptimizer.OptimizeAnticipatorBackgrounds(IEnumerable<SceneObject> objects)
		{
			SceneObjectsOptimizer.RemoveDuplicatedDecoders(objects);
		}

		void IAnticipatorOptimizer.OptimizeAnticipatorBorders(IEnumerable<SceneObject> objects)
		{
			SceneObjectsOptimizer.RemoveDuplicatedDecoders(objects);
		}
	}
}
