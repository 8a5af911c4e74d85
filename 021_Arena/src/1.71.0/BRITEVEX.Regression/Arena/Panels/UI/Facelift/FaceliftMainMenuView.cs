/*
 * Presents one menu entry built on MenuItemViewBase. SetData writes the title and badge text and
 * picks an icon state, and HandleBadge later chooses a notification size from the length of that
 * badge text. Every visual change is made by posting string events to the state machines of
 * control nodes resolved in InitializeComponents, so those methods depend on initialization having
 * run first. The VipBox notification node has its own event methods, separate from the main badge.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using Evtero.Ext;
using BRITEVEX.Arena.Panels.MainMenu;

namespace BRITEVEX.Arena.Panels.UI.Facelift
{
	[SceneResource("Panels/Top/sceneMenuBtn.object", ScreenConstructor.FullScreenWithUIController, SceneVersion.v1_4_36_2)]
	public class FaceliftMainMenuView : MenuItemViewBase
	{
		public FaceliftMainMenuView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
		}

		public override void SetData(string title, int badgeNumber, MenuItemType type)
		{
			_btnName.TextLineRenderer.Text = title;
			// Zero or negative numbers leave the text empty, so 0 gives "" while 7 gives "7" and
			// 125 gives "125", which lets HandleBadge read the badge size from the text length
			// alone.
			_menuNotificationNumberTxt.TextLineRenderer.Text = badgeNumber > 0 ? badgeNumber.ToString() : string.Empty;
			SetType(type);
		}

		public override void HandleBadge()
		{
			// The character count written by the last SetData call is cast to DigitsAmount; for
			// example a badge of 0 yields an empty text and a count of 0. A count that matches
			// none of the four cases posts no event and leaves the previous notification state in
			// place.
			switch ((DigitsAmount) _menuNotificationNumberTxt.TextLineRenderer.Text.Length)
			{
				case DigitsAmount.ZeroDigit:
					MenuNotification_NotificationHide();
					break;
				case DigitsAmount.OneDigit:
					MenuNotification_ShowSmall();
					break;
				case DigitsAmount.TwoDigits:
					MenuNotification_ShowBig();
					break;
				case DigitsAmount.ThreeDigits:
					MenuNotification_ShowHuge();
					break;
			}
		}

		private void SetType(MenuItemType type)
		{
			// Inbox and any type not listed both post "default" to the icon node.
			switch (type)
			{
				case MenuItemType.About:
					SettingsIcons_Info();
					break;
				case MenuItemType.Inbox:
					SettingsIcons_Default();
					break;
				case MenuItemType.Fullscreen:
					SettingsIcons_Fullscreen();
					break;
				case MenuItemType.RateUs:
					SettingsIcons_RateUs();
					break;
				case MenuItemType.Settings:
					SettingsIcons_Settings();
					break;
				case MenuItemType.VipBox:
					SettingsIcons_VipBox();
					break;
				case MenuItemType.PayTable:
					SettingsIcons_Paytable();
					break;
				case MenuItemType.Language:
					SettingsIcons_Language();
					break;
				case MenuItemType.Minimize:
					SettingsIcons_Minimize();
					break;
				default:
					SettingsIcons_Default();
					break;
			}
		}

		/// <summary>
		/// The MenuNotification_* methods drive the main badge node; HandleBadge calls them, and
		/// callers can also invoke them directly.
		/// </summary>
		public void MenuNotification_NotificationHide()
		{
			_menuNotification.PostStateMachineEvent("NotificationHide");
		}

		public void MenuNotification_ShowSmall()
		{
			_menuNotification.PostStateMachineEvent("ShowSmall");
		}

		public void MenuNotification_ShowBig()
		{
			_menuNotification.PostStateMachineEvent("ShowBig");
		}

		public void MenuNotification_ShowHuge()
		{
			_menuNotification.PostStateMachineEvent("ShowHuge");
		}

		/// <summary>
		/// Posts to the separate VipBox notification node, whose show events end in "Menu", unlike
		/// those of the main badge.
		/// </summary>
		public void MenuNotificationVipBox_NotificationHide()
		{
			_menuNotificationVipBox.PostStateMachineEvent("NotificationHide");
		}

		public void MenuNotificationVipBox_ShowSmallMenu()
		{
			_menuNotificationVipBox.PostStateMachineEvent("ShowSmallMenu");
		}

		public void MenuNotificationVipBox_ShowBigMenu()
		{
			_menuNotificationVipBox.PostStateMachineEvent("ShowBigMenu");
		}

		public void MenuNotificationVipBox_ShowHugeMenu()
		{
			_menuNotificationVipBox.PostStateMachineEvent("ShowHugeMenu");
		}

		/// <summary>
		/// Each SettingsIcons_* method posts a lower-case event name to the settingsIcons node, and
		/// SetType maps MenuItemType values onto them.
		/// </summary>
		public void SettingsIcons_Default()
		{
			_settingsIcons.PostStateMachineEvent("default");
		}

		public void SettingsIcons_Fullscreen()
		{
			_settingsIcons.PostStateMachineEvent("fullscreen");
		}

		public void SettingsIcons_Minimize()
		{
			_settingsIcons.PostStateMachineEvent("minimize");
		}

		public void SettingsIcons_Info()
		{
			_settingsIcons.PostStateMachineEvent("info");
		}

		public void SettingsIcons_Language()
		{
			_settingsIcons.PostStateMachineEvent("language");
		}

		public void SettingsIcons_Paytable()
		{
			_settingsIcons.PostStateMachineEvent("paytable");
		}

		public void SettingsIcons_RateUs()
		{
			_settingsIcons.PostStateMachineEvent("rateUs");
		}

		public void SettingsIcons_Settings()
		{
			_settingsIcons.PostStateMachineEvent("settings");
		}

		public void SettingsIcons_VipBox()
		{
			_settingsIcons.PostStateMachineEvent("vipBox");
		}

		protected override void InitializeComponents()
		{
			_btnName = _sceneObject.FindById<BitmapTextNode>("BtnName");
			_menuNotification = _sceneObject.FindById<ControlNode>("MenuNotification");
			_menuNotificationVipBox = _sceneObject.FindById<ControlNode>("MenuNotificationVipBox");
			_settingsIcons = _sceneObject.FindById<ControlNode>("settingsIcons");

			// Both notification nodes hold a child named "NumberTxt", so each lookup is scoped to
			// its own parent node, giving each text field the number text of its own notification.
			_menuNotificationNumberTxt = _menuNotification.FindById<BitmapTextNode>("NumberTxt");
			_menuNotificationVipBoxNumberTxt = _menuNotificationVipBox.FindById<BitmapTextNode>("NumberTxt");

			base.InitializeComponents();
		}

		#region Node links for scene logic

		public BitmapTextNode _btnName;
		public ControlNode _menuNotification;
		public ControlNode _menuNotificationVipBox;

		public ControlNode _settingsIcons;
		public BitmapTextNode _menuNotificationNumberTxt;
		public BitmapTextNode _menuNotificationVipBoxNumberTxt;

		#endregion
	}
}
