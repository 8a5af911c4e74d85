/*
 * Popup controls for the wild animation. The base finds the "totalWild" and "bg_sound" children
 * with BFSearch, and AmericanEagleWildComponent switches both with "on" and "off" events. The two
 * subclasses differ only in which scene resource they load.
 */
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game341 {
	public class AmericanEagleWildPopupBase : UIControl {
		public Evtero.Scene.SceneObject BigPopup; 
		public Evtero.Scene.SceneObject SoundBg;
		public AmericanEagleWildPopupBase(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject) {
			BigPopup = _sceneObject.BFSearch<Evtero.Scene.SceneObject>("totalWild");
			SoundBg = _sceneObject.BFSearch<Evtero.Scene.SceneObject>("bg_sound");
		}
	}
	[MachinesSceneResource("popups/totalGoldWild/scene.object")]
	public class AmericanEagleGoldWildPopup : AmericanEagleWildPopupBase {
		public AmericanEagleGoldWildPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject) {
			
		}
	}
	[MachinesSceneResource("popups/totalWild/scene.object")]
	public class AmericanEagleWildPopup : AmericanEagleWildPopupBase {
		public AmericanEagleWildPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject) {
			
		}
	}
}
