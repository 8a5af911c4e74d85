using System.Collections.Generic;
using Evtero;
using Evtero.Scene;

namespace NewMinigameEngine.Helpers
{
	/// <summary>Picks a mini game's nodes out of a scene (PatternNodeSelector: by an id pattern and indices).</summary>
	public interface INodeSelector
	{
		IEnumerable<T> Select<T>(SceneObject parent) where T : GameComponent;
	}
}
