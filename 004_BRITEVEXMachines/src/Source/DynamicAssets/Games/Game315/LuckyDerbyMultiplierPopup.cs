/*
 * Game315 multiplier popup. After the pressed button reaches its win state, it blinks the scene
 * object named "instr", counts the total win up to the progressive prize pool and then writes the
 * final formatted value.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
	internal class LuckyDerbyMultiplierPopup : ProgressPanelMultiplierPopup
	{
		private Evtero.Scene.SceneObject _panel;
		public LuckyDerbyMultiplierPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject)
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			// Initialize must run before ShowWinAnimation, which uses _panel without a null check.
			_panel = _scene.BFSearch<Evtero.Scene.SceneObject>("instr");
		}

		protected override async Task ShowWinAnimation(SpinMiniGameWinResponse response)
		{
			await _pressedButton.PostStateMachineEventAsync(Names.Win_State);
			_panel.PostStateMachineEvent("blink");

			await _totalWinText.AnimateDoubleValueAsync(response.ProgressivePrizePool, 3000f);
			// Overwrites the animated text with the exact formatted prize pool, so the final
			// display does not depend on the animation's last value.
			_totalWinText.Text = response.ProgressivePrizePool.ToCommaSeparatedStringWithFractional();
		}
	}
}
