/*
 * During autospins, closes the top navigation entry when that entry is auto-closable, using a
 * one-shot GameTimer of 5000. Each navigation stack update restarts or stops the timer depending
 * on the top entry. When the timer fires, the top entry is closed and the timer is re-evaluated
 * for whatever is now on top.
 */
using Evtero;
using SYDENOR.Common.Navigation;
using BRITEVEX.Machines.Slots.Components.Framework;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    public class AutoClosableHandlerComponent : SlotComponentBase
    {
        private readonly INavigationStack _navigationStack;
        private GameTimer _timer;

        public AutoClosableHandlerComponent(INavigationStack navigationStack)
        {
            _navigationStack = navigationStack;
        }

        protected override void OnInitialize()
        {
            _timer = new GameTimer(5000, GameTimer.TimerMode.OneShot);
            // Created stopped, and started only in OnStart.
            _timer.Stop();
        }

        protected override void OnStart()
        {
            // Started regardless of autospin state. OnAutoClose checks autospins when the timer
            // fires.
            _timer.Start();
            _timer.Elapsed += OnAutoClose;
            _navigationStack.Updated += StartTimer;
        }

        protected override void OnStop()
        {
            _navigationStack.Updated -= StartTimer;
            _timer.Elapsed -= OnAutoClose;
            _timer.Stop();
        }

        private void StartTimer()
        {
            // Outside autospins, the timer is left as it is.
            if (!GameEnvironment.SlotState.IsAutospins)
                return;

            // Stop followed by Start restarts the countdown, so each update with an auto-closable
            // top entry gets a fresh full interval.
            if (_navigationStack.Last() is IAutoClosable)
            {
                _timer.Stop();
                _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
        }

        private void OnAutoClose()
        {
            if (!GameEnvironment.SlotState.IsAutospins)
                return;

            if (_navigationStack.Last() is IAutoClosable iAutoClosable)
                iAutoClosable.AutoClose();
            
            // Re-evaluates the new top entry, so a following auto-closable screen gets its own
            // countdown.
            StartTimer();
        }
    }
}
