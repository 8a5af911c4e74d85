/*
 * Binds the bonus-game bottom panel scene to a plain UIControl with no behavior of its own.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Panels
{
	[SceneResource("Panels/BottomInSlot/sceneBonusGamePanel@.object", ScreenConstructor.SimpleControl)]
	public class BonusBottomPanel : UIControl
	{
		public BonusBottomPanel(SceneObject rootSceneObject) : base(rootSceneObject)
		{
		}
	}
}
