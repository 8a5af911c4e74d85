/*
 * A popup with two lines of text, an OK button and a close button, completing with a Unit result.
 * The constructor body reads fields that only InitializeComponents assigns, so that override must
 * already have run.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Common.Views
{
	[SceneResource("Popups/Maintenance/sceneUnderMaintenancePopup@.object", ScreenConstructor.Rect)]
	public class UnderMaintenancePopup : Popup<Unit>
	{
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _line2Txt;

		protected Button _okButton;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;

		public UnderMaintenancePopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			HandleCloseButton(_closeBtn);

			_btnName.Text = AppResources.Popups_btnName_Ok;
			// OK closes the popup with Unit.Nothing. The close button is wired by the base class
			// through HandleCloseButton.
			_okButton.Clicked += () => DoClose(Unit.Nothing);
		}

		public UnderMaintenancePopup WithText(string line1, string line2)
		{
			_line1Txt.Text = line1;
			_line2Txt.Text = line2;

			return this;
		}

		protected override void InitializeComponents()
		{
			_line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));

			_okButton = _sceneObject.FindById<Button>(FastString.Make("OkButton"));
			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			// BtnName is looked up inside the OK button, so _okButton must be assigned first.
			_btnName = _okButton.FindById<TextSceneObject>(FastString.Make("BtnName"));

			base.InitializeComponents();
		}
	}
}
