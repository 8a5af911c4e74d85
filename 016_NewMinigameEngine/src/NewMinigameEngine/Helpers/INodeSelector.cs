/*
 * Selects components of type T found under a parent scene object.
 */
using System.Collections.Generic;
using Evtero.Scene;

namespace NewMinigameEngine.Helpers
{
	public interface INodeSelector
	{
		IEnumerable<T> Select<T>(SceneObject parent) where T : GameComponent;
	}
}
