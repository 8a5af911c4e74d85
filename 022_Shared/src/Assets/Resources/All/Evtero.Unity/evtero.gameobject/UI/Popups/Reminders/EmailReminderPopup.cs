/*
 * Binds the text and button objects of a popup scene resource to fields, and closes the popup when
 * Next is pressed. InitializeComponents looks each element up by id. The constructor then wires
 * the close handler, the Next label and the Next click.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.EmailReminder
{
	[SceneResource ("Popups/Reminders/sceneMailPopup@.object", ScreenConstructor.LuaAsset)]
	public class EmailReminderPopup : Popup<Unit>
	{
		protected TextSceneObject _line22Txt;
		protected TextSceneObject _line21Txt;
		protected TextSceneObject _line12Txt;
		protected TextSceneObject _line4Txt;
		protected TextSceneObject _line3Txt;
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _titleTxt;
		protected Button _nextBtn;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;
		
		/// <summary>
		/// The body reads _closeBtn, _btnName and _nextBtn, so InitializeComponents must have
		/// assigned them before it runs.
		/// </summary>
		public EmailReminderPopup(Evtero.Scene.SceneObject rootSceneObject) : base(rootSceneObject)
		{
			HandleCloseButton (_closeBtn);
			_btnName.Text = AppResources.Popups_btnName_Next;
			// Next closes the popup with Unit.Nothing as its result. The controller asks for email
			// permission only when that result is completed.
			_nextBtn.Clicked += () => DoClose(Unit.Nothing);
		}

		protected override void InitializeComponents ()
		{
			_line22Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line22Txt"));
			_line21Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line21Txt"));
			_line12Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line12Txt"));
			_line4Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line4Txt"));
			_line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
			_line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			_nextBtn = _sceneObject.FindById<Button>(FastString.Make("NextBtn"));
			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			// BtnName is searched inside the Next button, not the whole scene, so _nextBtn must be
			// found first.
			_btnName = _nextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			base.InitializeComponents ();
		}
	}
}
