/*
 * Binds a popup that returns no meaningful result to its scene resource. InitializeComponents
 * looks up the title, three text lines and the close button by id, then runs the base
 * initialization. The constructor hands the close button to HandleCloseButton.
 */
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Resources;
using Evtero;


namespace BRITEVEX.Shared.Gifts.View
{
	using SYDENOR.Common.UI;

	[SceneResource("Popups/sceneAddFriendsPopup@.object")]
	public class AddFriendsPopup : Popup<Unit>
	{
		protected TextSceneObject _titleText;

		protected TextSceneObject _line1Txt;
		protected TextSceneObject _line2Txt;
		protected TextSceneObject _line3Txt;

		protected Button _closeBtn;

		/// <summary>
		/// Only InitializeComponents assigns _closeBtn, so the constructor relies on it having run
		/// before this body; otherwise HandleCloseButton receives null.
		/// </summary>
		public AddFriendsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			HandleCloseButton(_closeBtn);
		}

		protected override void InitializeComponents()
		{
			_titleText = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleText"));

			_line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));

			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));

			base.InitializeComponents();
		}
	}
}
