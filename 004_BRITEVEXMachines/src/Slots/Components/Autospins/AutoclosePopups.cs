/*
 * While autospins run, listed popups are closed automatically after they have been on top of the
 * navigation stack for 5 seconds. Each stack update restarts or stops a one-shot timer depending
 * on whether the top item is a listed popup. When the timer fires, it closes that popup and
 * re-checks the stack.
 */
using Evtero;
using SYDENOR.Common;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Machines.UI.Popups.RegistrationInfo;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRITEVEX.Shared.LevelUp;
using BRITEVEX.Machines.Tournamania.View;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    class AutoclosePopups : SlotComponentBase
	{
		private readonly NavigationStack _navigationStack;
		private GameTimer _timer;

        /// <summary>
        /// Popup types that may be closed automatically. Subclasses of these also match.
        /// </summary>
        private readonly List<System.Type> _popupTypes = new List<System.Type>()
        {
            typeof(FiveInRowPopup),
            typeof(LevelUpPopupBase),
            typeof(ContestEndedPopup),
            typeof(MegaWinPopupBase),
            typeof(AfterFiveInRowRegistrationInfoForReminderPopup),
            typeof(AfterLevelUpRegistrationInfoWithDevicesPopup)
        };

        public AutoclosePopups(NavigationStack navigationStack)
		{
			this._navigationStack = navigationStack;
		}

        protected override void OnInitialize()
        {
            // The 5000 ms one-shot timer is stopped straight away, so it only runs once StartTimer
            // sees a matching popup.
            this._timer = new GameTimer(5000, GameTimer.TimerMode.OneShot);
            this._timer.Stop();
            this._timer.Elapsed += TimerOnElapsed;
        }

		protected override void OnStart()
		{
			this._navigationStack.Updated += StartTimer;
		}

		protected override void OnStop()
		{
			this._navigationStack.Updated -= StartTimer;
		    this._timer.Stop();
		}

		private void StartTimer()
		{
            if (!GameEnvironment.SlotState.IsAutospins) return;

			if (IsPopup(this._navigationStack.Last()))
			{
				this._timer.Stop();
				// Stopping before starting restarts the countdown, so every stack update gives the
				// top popup a full 5 seconds.
				this._timer.Start();
			}
			else
			{
				this._timer.Stop();
			}
		}

		private void TimerOnElapsed()
		{
            if (!GameEnvironment.SlotState.IsAutospins) return;

			if (IsPopup(this._navigationStack.Last()))
			{
				// A popup that implements the auto-close interface closes itself. Any other
				// matching popup is cancelled through the navigation stack.
				if (this._navigationStack.Last() is IAutoСlose)
				{
					(this._navigationStack.Last() as IAutoСlose).AutoClosePopup();
				}
				else
				{
					this._navigationStack.CancelLast();
				}
			}
			// Re-checks the stack so that a matching popup revealed underneath gets its own
			// 5-second countdown.
			StartTimer();
		}

		private bool IsPopup(SYDENOR.Common.Navigation.ICancellable item)
		{
			if (item == null)
			{
				return false;
			}

		    // IsAssignableFrom matches the listed type or any type derived from it. A null item is
		    // never treated as a popup.
		    return this._popupTypes.Any(popupType => popupType.GetTypeInfo().IsAssignableFrom(item.GetType().GetTypeInfo()));
		}
	}
}
