/*
 * Yes/no popup for allowing notifications, closed through DoClose with Yes or No when the matching
 * button is clicked. InitializeComponents looks up the scene nodes by id, and the constructor body
 * then hides the close button and sets both button labels. The remaining public methods send named
 * events to the state machines of the buttons and the content node. AsAfter4thSpecialBonus
 * switches the content to its second mode and returns the popup for chaining.
 */
using Evtero.Scene.V3;

using BRITEVEX.TextResources;

using SYDENOR.Common.Dal.Parsers.ObjectFile;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3.Widgets;
using ContentSystem.Scenes;
using Core.Log;
using Evtero.Scene.V3.ScriptObjects;
using BRITEVEX.Shared.Common.View.SceneNode;
using Evtero.Renderers;

namespace BRITEVEX.Shared.Notifications.View
{
	[SceneResource("Popups/AllowNotification/sceneAllowNotificationPopup@.object", ScreenConstructor.SceneV3AndNewEventBus)]
	public class AllowNotificationsPopup : PopupV3<YesNoPopupResult>
	{
		#region fields and props
		public ButtonNode _noBtn;
		public ButtonNode _yesBtn;
		public ControlNode _content;
		public ButtonNode _closeBtn;
		public BitmapTextNode _line2Txt;
		public BitmapTextNode _line1Txt;
		public BitmapTextNode _title1Txt;
		public BitmapTextNode _title2Txt;
		public BitmapTextNode _noBtnBtnName;
		public BitmapTextNode _yesBtnBtnName;
		#endregion

		public AllowNotificationsPopup(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
			// The body uses nodes that InitializeComponents assigns, so they must be resolved
			// before it runs or these lines throw on null.
			_closeBtn.Hidden = true;

			_yesBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Yes;
			_noBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_No;

			// Each button closes the popup with its own result; the close button stays hidden and
			// gets no handler here.
			_yesBtn.Clicked += () => DoClose(YesNoPopupResult.Yes);
			_noBtn.Clicked += () => DoClose(YesNoPopupResult.No);

		}


		/// <summary>
		/// Returns this, so the call can be chained where the popup is created.
		/// </summary>
		public AllowNotificationsPopup AsAfter4thSpecialBonus()
		{
			Content_ShowSecondMode();
			return this;
		}

		public void NoBtn_NoSoundHover()
		{
			_noBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void NoBtn_YesSoundHover()
		{
			_noBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void NoBtn_Up()
		{
			_noBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void YesBtn_NoSoundHover()
		{
			_yesBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void YesBtn_YesSoundHover()
		{
			_yesBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void YesBtn_Up()
		{
			_yesBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}
		public void Content_ShowFirstMode()
		{
			_content.StateMachine.SendEvent(new ParamEvent<string>("ShowFirstMode"));
		}
		public void Content_ShowSecondMode()
		{
			_content.StateMachine.SendEvent(new ParamEvent<string>("ShowSecondMode"));
		}
		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}
		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}
		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		protected override void InitializeComponents()
		{
			_noBtn = _sceneObject.FindById<ButtonNode>("NoBtn");
			_yesBtn = _sceneObject.FindById<ButtonNode>("YesBtn");
			_content = _sceneObject.FindById<ControlNode>("Content");
			// CloseBtn and the text nodes are looked up inside Content, not in the whole scene.
			_closeBtn = _content.FindById<ButtonNode>("CloseBtn");
			_line2Txt = _content.FindById<BitmapTextNode>("Line2Txt");
			_line1Txt = _content.FindById<BitmapTextNode>("Line1Txt");
			_title1Txt = _content.FindById<BitmapTextNode>("Title1Txt");
			_title2Txt = _content.FindById<BitmapTextNode>("Title2Txt");

			// Both buttons hold a child named BtnName, so each lookup is scoped to its own button.
			_noBtnBtnName = _noBtn.FindById<BitmapTextNode>("BtnName");
			_yesBtnBtnName = _yesBtn.FindById<BitmapTextNode>("BtnName");

			// The base call comes after every field is assigned.
			base.InitializeComponents();
		}
	}
}
