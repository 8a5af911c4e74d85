/*
 * Shows the end-of-scatter-bonus popup with the total win; when the back button is pressed it
 * closes with Shared or Cancelled, depending on the share checkbox.
 */
using System;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.UI.Popups
{
	[MachinesSceneResource("popups/scatter/scene.object")]
	public class EnhancedEndScatterBonusPopup : Popup<SharingPopupResult>
	{
		protected CheckBox _shareCheckBox;
		protected Button _backButton;
		protected SceneObject _winText;

		protected override void InitializeComponents()
		{
			_shareCheckBox = _sceneObject.FindById<CheckBox>(FastString.Make("ckx_share"));
			_backButton = _sceneObject.FindById<Button>(FastString.Make("btn_backToGame"));
			_winText = _sceneObject.FindById<SceneObject>(FastString.Make("txt_totalWin"));
			base.InitializeComponents();
		}

		public EnhancedEndScatterBonusPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			// The constructor relies on InitializeComponents having already assigned _backButton.
			_backButton.Clicked += new Action(Back);
		}

		/// <summary>
		/// Writes the win as comma-separated text with its fraction and returns this so that calls
		/// can be chained.
		/// </summary>
		public virtual EnhancedEndScatterBonusPopup WithPointsWin(double totalWin)
		{
			TextHelpers.ChangeText(_winText, totalWin.ToCommaSeparatedStringWithFractional());
			return this;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Content is unloaded only on an explicit dispose, not when disposing is false.
			if (!disposing)
				return;
			ContentManager.UnLoad();
		}

		private void Back()
		{
			DoClose(_shareCheckBox.Down ? SharingPopupResult.Shared : SharingPopupResult.Cancelled);
		}
	}
}
