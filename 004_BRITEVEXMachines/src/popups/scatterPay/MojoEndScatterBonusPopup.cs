/*
 * Reuses the enhanced scatter bonus popup unchanged but loads it from the scatterPay scene
 * resource.
 */
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	[MachinesSceneResource("popups/scatterPay/scene.object")]
	public class MojoEndScatterBonusPopup : EnhancedEndScatterBonusPopup
	{
		public MojoEndScatterBonusPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{}
	}
}
