/*
 * Finds the free-spin reels' sound object. It searches breadth-first for the named scene object
 * and returns that object if it is itself a sound. If the object has no components it returns
 * null, and otherwise the first sound found beneath it.
 */
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
	internal static class SlotSceneHelper
	{
		public const string RepeatedAnimName = "repeated";

		internal static BaseSoundSceneObject GetFreeSpinsSound(SceneObject rootScene)
		{
			var freeSpinsScene = rootScene.BFSearch<SceneObject>("reels_free_spin");
			var baseSoundSceneObject = freeSpinsScene as BaseSoundSceneObject;
			if (baseSoundSceneObject != null)
				return baseSoundSceneObject;
			if (freeSpinsScene.Components.All.Count == 0)
				return null;
			baseSoundSceneObject = freeSpinsScene.FindByType<BaseSoundSceneObject>()[0];
			return baseSoundSceneObject;
		}
	}
}
