/*
 * Shifts the drawable index of selected entities on one reel by a fixed amount. ForceUpdate goes
 * through every entity that has a reel index component. For those on reel leftIndex, at a
 * non-negative Y, whose drawable index is in itemsToChange, it adds indexIncrement. For example,
 * drawable 2 with increment 10 becomes 12.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Entities;

	using ReelsEngine;

	using System.Collections.Generic;

	using ReelsEngine.Components;

	using Evtero;

	public static class KingGoldReelEngineExtension
	{
		public static void ForceUpdate(
			this ReelEngine engine, List<int> itemsToChange, int leftIndex, int indexIncrement)
		{
			var indexIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			var filter = engine.EntitiesEngine.GetFilterByIndex(indexIndex);
			var reels = engine.EntitiesEngine.GetEntities(filter);

			foreach (var reel in reels.Array)
			{
				var index = reel.Get<int>(indexIndex);
				var drawableIndex = reel.Get<int>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex));
				var position = reel.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
				// Entities with a negative Y, on another reel, or with an unlisted drawable index
				// keep their drawable index unchanged.
				if (position.Y >= 0 && index == leftIndex && itemsToChange.Contains(drawableIndex))
				{
                    reel.Set(engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), drawableIndex + indexIncrement);
				}
			}
		}
	}
}
