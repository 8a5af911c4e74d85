/*
 * View for the bottom bar's Sloto Tales icon. It starts disabled, and ActivateIcon enables the
 * button. UpdateTimer shows the remaining time, or hides the timer once the time is negative.
 * Clicks on the button are passed on through the Clicked event. Each visual change is a named
 * event sent to a node's state machine.
 */
using System;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneSlotoTalesIcon.object", ScreenConstructor.AllPreviews)]
	public class SlotoTalesIconView : UIControlV3, IExpirableFeatureIcon
	{
		public ButtonNode _iconBtn;
		public ControlNode _timerContainer;
		public ContainerNode _timetContainer;
		public BitmapTextNode _timeTxt;

		/// <summary>
		/// Starts with an empty delegate, so the button handler can raise it without a null check.
		/// </summary>
		public event Action Clicked = delegate { };

		public SlotoTalesIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			// _iconBtn must already be assigned by InitializeComponents when the constructor body
			// runs.
			_iconBtn.Clicked += () =>
			{
				Clicked();
			};

			DisableIcon();
		}

		private static string FormatTime(TimeSpan timeSpan)
		{
			// Uses the adventures lobby day texts, together with an hh:mm:ss pattern for the rest.
			return TimeFormatter.FormatTimeToEnd(
				timeSpan.Ticks,
				AppResources.Adventures_Lobby_Icon_Timer_Days,
				AppResources.Adventures_Lobby_Icon_Timer_Day,
				"hh\\:mm\\:ss");
		}

		public void UpdateTimer(TimeSpan timeLeft)
		{
			// Negative time hides the timer container; zero or more shows it and writes the
			// formatted time, so TimeSpan.Zero still shows the timer.
			if (timeLeft.Ticks < 0)
			{
				TimerContainer_HideTimer();
				return;
			}

			TimerContainer_ShowTimer();
			_timeTxt.TextLineRenderer.Text = FormatTime(timeLeft);
		}

		public void ActivateIcon()
		{
			_iconBtn.Disabled = false;
			IconBtn_Up();
		}
		
		private void DisableIcon()
		{
			// The Disabled flag blocks input, and the "disable" event sets the look.
			_iconBtn.Disabled = true;
			IconBtn_Disable();
		}
		#region monostates

		public void IconBtn_Up()
		{
			this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void IconBtn_Disable()
		{
			this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("disable"));
		}

		public void TimerContainer_HideTimer()
		{
			this._timerContainer.StateMachine.SendEvent(new ParamEvent<string>("HideTimer"));
		}

		public void TimerContainer_ShowTimer()
		{
			this._timerContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowTimer"));
		}
		
		#endregion // monostates

		protected override void InitializeComponents()
		{
			// timetContainer is searched inside timerContainer, which is inside the button, so
			// these assignments must keep this order.
			this._iconBtn = this._sceneObject.FindById<ButtonNode>("IconBtn");
			this._timerContainer = this._iconBtn.FindById<ControlNode>("timerContainer");
			this._timetContainer = this._timerContainer.FindById<ContainerNode>("timetContainer");
			this._timeTxt = this._timetContainer.FindById<BitmapTextNode>("TimeTxt");
			base.InitializeComponents();
		}
	}
}
