/*
 * Wraps the bonus picker popup scene and exposes its root scene object through Scene; it adds no
 * other behaviour.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	[MachinesSceneResource("popups/bonusPicker/scene.object")]
	public class DogShowScatterMinigamePopup : UIControl
	{
		public SceneObject Scene
		{
			get { return _sceneObject; }
		}

		public DogShowScatterMinigamePopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
		}
	}
}
