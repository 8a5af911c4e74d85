/*
 * Shows a popup with two text lines, a title and a close button, returning no value (Unit). Its
 * code only looks up those controls and wires the close button.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;

namespace BRITEVEX.Shared.Gifts.View
{
	[SceneResource("Popups/sceneAllGiftsSentPopup@.object")]
	public class AlreadySentPopup : Popup<Unit>
	{
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _line2Txt;
		protected TextSceneObject _titleText;
		protected Button _closeBtn;

		/// <summary>
		/// The body looks nothing up itself, so _closeBtn must already be set by
		/// InitializeComponents before this line runs.
		/// </summary>
		public AlreadySentPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			HandleCloseButton(_closeBtn);
		}

		protected override void InitializeComponents()
		{
			_line1Txt = _sceneObject.FindById<TextSceneObject>("Line1Txt");
			_line2Txt = _sceneObject.FindById<TextSceneObject>("Line2Txt");
			_titleText = _sceneObject.FindById<TextSceneObject>("TitleText");
			_closeBtn = _sceneObject.FindById<Button>("CloseBtn");

			base.InitializeComponents();
		}
	}
}
