/*
 * View for the bottom bar's daily challenges icon, bound to nodes of a scene resource that
 * InitializeComponents looks up by id. The icon starts disabled. The owner calls ActivateIcon to
 * enable it, SetUncompletedChallenges to show or hide the count badge and the timer, UpdateTimer
 * to refresh the remaining-time text, and ShowNewBadge or HideNewBadge for the new banner. Every
 * visual change is a named string event sent to one node's state machine, so those names must
 * match the states defined in the scene file. Button clicks are passed on through the Clicked
 * event.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using System.Runtime.CompilerServices;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using SYDENOR.Common.ContentManaging;
using Evtero.Renderers;
using Evtero.Components;
using Evtero.Events;
using Evtero.XMath;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneDailyChallengesIcon.object", ScreenConstructor.AllPreviews)]
	public class DailyChallengesIconView : UIControlV3, IExpirableFeatureIcon, INewBadge
	{
		/// <summary>
		/// Last count given to SetUncompletedChallenges; SetUncompletedDashesText reads it to fill
		/// the badge text.
		/// </summary>
		private int _uncompletedChallenges;

		/// <summary>
		/// Node fields are public and are filled by InitializeComponents from the scene by id; each
		/// child is searched inside its parent node.
		/// </summary>
		public ButtonNode _iconBtn;
		public WidgetNode _dailyChallengesTooltip;
		public ControlNode _newBannerIndication;
		public ControlNode _timetContainer;
		public ControlNode _notification;
		public BitmapTextNode _levelTxt;
		public BitmapTextNode _timeTxt;
		public BitmapTextNode _numberTxt;

		/// <summary>
		/// Starts with an empty delegate, so the button handler can raise it without a null check.
		/// </summary>
		public event Action Clicked = delegate {};

		public DailyChallengesIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			// The constructor body uses _iconBtn, so the node must already be assigned by
			// InitializeComponents when this runs. The lambda calls whatever Clicked holds at
			// click time.
			_iconBtn.Clicked += () =>
			{
				Clicked();
			};

			// The icon stays disabled until ActivateIcon is called. BoundingRect is copied from
			// the button, so the control reports the button's bounds.
			DisableIcon();
			BoundingRect = _iconBtn.BoundingRect;
		}

		public void SetUncompletedChallenges(int uncompletedChallenges)
		{
			_uncompletedChallenges = uncompletedChallenges;
			SetUncompletedDashesText();

			// A count of zero or less hides both the badge and the timer. For example, 3 shows "3"
			// with the badge and the timer, while 0 clears the text and hides both.
			if (_uncompletedChallenges <= 0)
			{
				Notification_NotificationHide();
				TimetContainer_HideTimer();
				return;
			}

			Notification_NotificationShow();
			TimetContainer_ShowTimer();
		}

		public void UpdateTimer(TimeSpan timeLeft)
		{
			// Negative time clears the text instead of formatting it. This method leaves the timer
			// container's visibility to SetUncompletedChallenges and
			// HideIndicationWhenDashFinished.
			var timeSpent = timeLeft.Ticks >= 0 ? FormatTime(timeLeft) : string.Empty;
			_timeTxt.ChangeText(timeSpent);
		}

		public void ActivateIcon()
		{
			_iconBtn.Disabled = false;
			IconBtn_Up();
		}

		public void HideIndicationWhenDashFinished()
		{
			TimetContainer_HideTimer();
			Notification_NotificationHide();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_iconBtn.Clicked -= Clicked;
			}
			base.Dispose(disposing);
		}

		private void DisableIcon()
		{
			_iconBtn.Disabled = true;
			// The Disabled flag blocks input, and the "disable" event sets the look; the
			// notification badge is hidden at the same time.
			IconBtn_Disable();
			Notification_NotificationHide();
		}

		private static string FormatTime(TimeSpan timeSpan)
		{
			// Passes the remaining ticks, the plural and singular day texts from app resources,
			// and an hh:mm:ss pattern to the shared formatter.
			return TimeFormatter.FormatTimeToEnd(
				timeSpan.Ticks,
				AppResources.InApp_Timer_Days,
				AppResources.InApp_Timer_Day,
				"hh\\:mm\\:ss");
		}

		private void SetUncompletedDashesText()
		{
			// Only exactly zero gives an empty badge; any other value, even a negative one, is
			// printed as a number.
			if (_uncompletedChallenges == 0)
			{
				_numberTxt.ChangeText(string.Empty);
				return;
			}

			_numberTxt.ChangeText(_uncompletedChallenges.ToString());
		}

		public void ShowNewBadge()
		{
			NewBannerIndication_Show();
		}

		public void HideNewBadge()
		{
			NewBannerIndication_Default();
		}

		#region MonoStates

		/// <summary>
		/// Each helper below sends one named event to a single node's state machine; the names must
		/// match the states in the scene file.
		/// </summary>
		public void IconBtn_Up()
		{
			this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void IconBtn_UpLock()
		{
			this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("upLock"));
		}

		public void IconBtn_Disable()
		{
			this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}

		public void NewBannerIndication_Default()
		{
			this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void NewBannerIndication_Show()
		{
			this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}

		public void TimetContainer_HideTimer()
		{
			this._timetContainer.StateMachine.SendEvent(new ParamEvent<string>("HideTimer"));
		}

		public void TimetContainer_ShowTimer()
		{
			this._timetContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowTimer"));
		}

		public void Notification_NotificationHide()
		{
			this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationHide"));
		}

		public void Notification_NotificationShow()
		{
			this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationShow"));
		}

		public void DailyChallengesTooltip_Default()
		{
			this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void DailyChallengesTooltip_Left()
		{
			this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("left"));
		}

		public void DailyChallengesTooltip_Central()
		{
			this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("central"));
		}

		public void DailyChallengesTooltip_Right()
		{
			this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("right"));
		}

		#endregion
		/// <summary>
		/// IconBtn and DailyChallengesTooltip are found under the scene root. The banner, timer
		/// container and notification are found inside the button, and each text node inside its
		/// parent, so parents must be assigned before their children.
		/// </summary>
		protected override void InitializeComponents()
		{
			this._iconBtn = this._sceneObject.FindById<ButtonNode>("IconBtn");
			this._dailyChallengesTooltip = this._sceneObject.FindById<WidgetNode>("DailyChallengesTooltip");
			this._newBannerIndication = this._iconBtn.FindById<ControlNode>("NewBannerIndication");
			this._timetContainer = this._iconBtn.FindById<ControlNode>("timetContainer");
			this._notification = this._iconBtn.FindById<ControlNode>("Notification");
			this._levelTxt = this._dailyChallengesTooltip.FindById<BitmapTextNode>("LevelTxt");
			this._timeTxt = this._timetContainer.FindById<BitmapTextNode>("TimeTxt");
			this._numberTxt = this._notification.FindById<BitmapTextNode>("NumberTxt");

			base.InitializeComponents();
		}
	}
}
