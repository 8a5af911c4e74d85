/*
 * Big-win popup built on MegaWinPopupBase that can also play a dust effect on request.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	[SYDENOR.Common.UI.SceneResource("Popups/MegaWin/sceneBigWinPopup@.object", SYDENOR.Common.UI.ScreenConstructor.SimpleControl)]
	public class BigWinPopup : MegaWinPopupBase
	{
		private SceneObject _dust;

		public BigWinPopup(SceneObject rootSceneObject, Navigator navigator) : base(rootSceneObject, navigator)
		{
		}

		protected override void InitializeComponents()
		{
			// Dust is looked up before the base initialization runs.
			_dust = _sceneObject.BFSearch<SceneObject>("Dust");
			base.InitializeComponents();
		}

		/// <summary>
		/// Posts ShowDust to the Dust object's state machine and returns this for chaining.
		/// </summary>
		public BigWinPopup WithDust()
		{
			_dust.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDust"));
			return this;
		}
	}
}
