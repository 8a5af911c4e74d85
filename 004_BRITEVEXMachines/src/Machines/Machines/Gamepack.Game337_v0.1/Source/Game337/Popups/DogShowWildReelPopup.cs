/*
 * Wraps the wild reel popup scene. It collects the dog heads and running dogs by name pattern, and
 * finds the shadow and two sound objects by id.
 */
using System.Linq;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	[MachinesSceneResource("popups/wildReel/scene.object")]
	public class DogShowWildReelPopup : UIControl
    {
		public SceneObject[] DogHeads;
		public SceneObject[] DogItems;
		public SceneObject Shadow;
        public SceneObject SoundDog;
	    public SceneObject SoundWild;

		public DogShowWildReelPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
		    // DogShowWildReelComponent indexes DogHeads and DogItems by reel number, so their
		    // order must match the reel order.
		    DogHeads = _sceneObject.GetAllChildByPattern<SceneObject>("startAnim{0}").ToArray();
		    DogItems = _sceneObject.GetAllChildByPattern<SceneObject>("wildReel_{0}").ToArray();
			Shadow = _sceneObject.BFSearch<SceneObject>("shadow");
            SoundDog = _sceneObject.BFSearch<SceneObject>("sound_dog");
            SoundWild = _sceneObject.BFSearch<SceneObject>("sound_dogWild");
        }
	}
}
