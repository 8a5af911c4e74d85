using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneClansIcon.object", ScreenConstructor.Default, SceneVersion.V3)]
	public class ClansIconView : UIControlV3, INewBadge
	{
		public event Action ClansClicked = () => { };

		public ButtonNode _iconBtn;

		public ControlNode _newBannerIndication;

		public ControlNode _notification;

		public BitmapTextNode _numberTxt;

		public ControlNode _clansIcon;

		public ContainerNode _clanLogoPlaceholder;

		private readonly WebImageNode _clanLogoNode;

		public ClansIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, WebImageLoader webImageLoader) : base(rootNode, contentManager)
		{
			_iconBtn.Clicked += OnIconClicked;

			_clanLogoNode = new WebImageNode(Game, webImageLoader, true);
			_clanLogoPlaceholder.AddChild(_clanLogoNode);

			BoundingRect = _iconBtn.BoundingRect;
			SwitchToDefaultButton();
			UpdateUnreadMessagesCounter(null);
		}

		public void UpdateUnreadMessagesCounter(string totalUnreadCount)
		{
			int count;
			var hasUnread = !string.IsNullOrEmpty(totalUnreadCount)
			                && (!int.TryParse(totalUnreadCount, out count) || count > 0);

			if (!hasUnread)
			{
				_numberTxt.ChangeText(string.Empty);
				Notification_NotificationHide();
				return;
			}

			_numberTxt.ChangeText(totalUnreadCount);
			Notification_NotificationShow();
		}

		public void SwitchToDefaultButton()
		{
			_clanLogoNode.Url = null;
			_clanLogoNode.Hidden = true;
			ClansIcon_Default();
		}

		public void UpdateLogoImage(string logoUrl)
		{
			if (string.IsNullOrEmpty(logoUrl))
			{
				SwitchToDefaultButton();
				return;
			}

			_clanLogoNode.Url = logoUrl;
			_clanLogoNode.Hidden = false;
			ClansIcon_Logo();
		}

		public void ShowNewBadge()
		{
			NewBannerIndication_Show();
		}

		public void HideNewBadge()
		{
			NewBannerIndication_Default();
		}

		private void OnIconClicked()
		{
			ClansClicked();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_iconBtn.Clicked -= OnIconClicked;
			}
			base.Dispose(disposing);
		}

		#region MonoStates

		public void NewBannerIndication_Default()
		{
			this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void NewBannerIndication_Show()
		{
			this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}

		public void Notification_NotificationHide()
		{
			this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationHide"));
		}

		public void Notification_NotificationShow()
		{
			this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationShow"));
		}

		public void ClansIcon_Default()
		{
			this._clansIcon.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void ClansIcon_Logo()
		{
			this._clansIcon.StateMachine.SendEvent(new ParamEvent<string>("logo"));
		}

		#endregion

		protected override void InitializeComponents()
		{
			this._iconBtn = this._sceneObject.FindById<ButtonNode>("IconBtn");
			this._newBannerIndication = this._iconBtn.FindById<ControlNode>("NewBannerIndication");
			this._notification = this._iconBtn.FindById<ControlNode>("Notification");
			this._numberTxt = this._notification.FindById<BitmapTextNode>("NumberTxt");
			this._clansIcon = this._iconBtn.FindById<ControlNode>("ClansIcon");
			this._clanLogoPlaceholder = this._clansIcon.FindById<ContainerNode>("ClanLogoPlaceholder");

			base.InitializeComponents();
		}
	}
}
