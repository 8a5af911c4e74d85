/*
 * Extends the end-of-free-spins popup to tell the "back_to_game" button the outcome. The button
 * gets a "lose" event when the total win is below 0.01, for example 0.005, and "win" otherwise,
 * before the base class applies the total.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	public class RichesOfAsgardEndFreeSpinPopup : EndFreeSpinPopup
	{
		private readonly Button _backButton;

		public RichesOfAsgardEndFreeSpinPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			_backButton = _sceneObject.BFSearch<Button>("back_to_game");
		}

		public override EndFreeSpinPopup WithTotalWin(double totalWin)
		{
			_backButton.PostStateMachineEvent((totalWin < 0.01 ? "lose" : "win"));

			return base.WithTotalWin(totalWin);
		}
	}
}
