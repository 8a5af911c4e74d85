/*
 * Wraps the random-wild popup scene and looks up its named children once in the constructor. It
 * exposes them as public fields: the start animation, the shadow, sound objects, two diamond
 * render objects and every child matching the randomWild_ pattern, collected into an array.
 */
using System.Linq;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	[MachinesSceneResource("popups/randomWild/scene.object")]
	public class DogShowRandomWildPopup : UIControl
    {
		public SceneObject StartAnim;
        public SceneObject[] RandomWildIcons;
        public SceneObject Shadow;
        public SceneObject SoundWild;
        public SceneObject SoundBark;
        public SceneObject RtDiamondsIn;
        public SceneObject RtDiamondsOut;

		public DogShowRandomWildPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			StartAnim = _sceneObject.BFSearch<SceneObject>("startAnim");
		    RandomWildIcons = _sceneObject.GetAllChildByPattern<SceneObject>("randomWild_{0}").ToArray();
            
			Shadow = _sceneObject.BFSearch<SceneObject>("shadow");
            SoundWild = _sceneObject.BFSearch<SceneObject>("sound_wild");
		    SoundBark = _sceneObject.BFSearch<SceneObject>("sound_animDog");
		    RtDiamondsIn = _sceneObject.BFSearch<SceneObject>("diamonds_render");
		    RtDiamondsOut = _sceneObject.BFSearch<SceneObject>("diamondsout_render");
		}
	}
}
