/*
 * Base class for a slot machine's bottom panel. It holds the spin/stop/skip button state and turns
 * each Enable or Disable call from the button interfaces into a subclass hook plus an optional
 * dispatcher event. It also formats win and bet amounts for subclasses to display. Each Enable or
 * Disable does four things in order: it records SpinButtonState, sets SpinStopButtonTouchable,
 * calls the subclass hook, and only then dispatches. Hooks and event listeners therefore see the
 * new state. Subclasses raise Spin, Skip and Stop only through the protected DoSpin, DoSkip and
 * DoStop helpers.
 */
using System;
using System.Globalization;
using Core.Controllers.Infra.Events;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Animations;
using SYDENOR.Common.UI.Behaviors;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.UI.Panels
{
    public abstract class AbstractCustomMachineBottomPanel : UIControlV3, ISpinStopClickProvider, ITotalWinInfoBlock, ITotalBetInfoBlock, ISpinButton, IStopButton, ISkipButton
    {
        /// <summary>
        /// Stays null until SetSlotEventDispatcher is called. While it is null, the Enable and
        /// Disable methods still update the state and call the hooks, but they send no event.
        /// </summary>
        private ISlotEventDispatcher _dispatcher;

        /// <summary>
        /// Represents the current state of Macine panel button.
        /// </summary>
        protected MachineBottomPanelSpinButtonState SpinButtonState;

        public abstract bool SpinStopButtonTouchable { get; set; }
        public abstract BitmapTextNode TotalBetText { get; }
        public abstract void ChangeTotalWinText(string text);
        public abstract void ChangeTotalBetText(string text);

        /// <summary>
        /// Each event starts with an empty handler, so the Do helpers below can invoke it without a
        /// null check even when nothing has subscribed.
        /// </summary>
        public event Action Skip = () => { };
        public event Action Spin = () => { };
        public event Action Stop = () => { };

        protected AbstractCustomMachineBottomPanel(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) 
            : base(rootSceneObject, contentManager)
        {
        }

        /// <summary>
        /// Sets instance of SlotEventDispatcher.
        /// </summary>
        public void SetSlotEventDispatcher(ISlotEventDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public abstract void Click();

        /// <summary>
        /// C# lets only the declaring class raise an event, so derived panels must go through these
        /// helpers to fire Spin, Skip or Stop.
        /// </summary>
        protected void DoSpin()
        {
            Spin();
        }
        protected void DoSkip()
        {
            Skip();
        }
        protected void DoStop()
        {
            Stop();
        }

        /// <summary>
        /// The state is assigned before the hook and the dispatch, so both OnSpinEnable and the
        /// BtnEnableEvent observe Spin.
        /// </summary>
        void ISpinButton.Enable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Spin;
            SpinStopButtonTouchable = true;
            OnSpinEnable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnEnableEvent(SpinButtonState));
            }
        }
        protected abstract void OnSpinEnable();

        void IStopButton.Disable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Spin;
            SpinStopButtonTouchable = false;
            OnSpinDisable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnDisableEvent(SpinButtonState));
            }
        }
        protected abstract void OnSpinDisable();

        void IStopButton.Enable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Stop;
            SpinStopButtonTouchable = true;
            OnStopEnable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnEnableEvent(SpinButtonState));
            }
        }
        protected abstract void OnStopEnable();

        void ISpinButton.Disable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Stop;
            SpinStopButtonTouchable = false;
            OnStopDisable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnDisableEvent(SpinButtonState));
            }
        }
        protected abstract void OnStopDisable();

        /// <summary>
        /// Skip enabling and disabling call the virtual OnSkipEnable and OnSkipDisable hooks, which
        /// do nothing unless a subclass overrides them; the dispatch still happens either way.
        /// </summary>
        void ISkipButton.Enable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Skip;
            SpinStopButtonTouchable = true;
            OnSkipEnable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnEnableEvent(SpinButtonState));
            }
        }

        void ISkipButton.Disable()
        {
            SpinButtonState = MachineBottomPanelSpinButtonState.Skip;
            SpinStopButtonTouchable = false;
            OnSkipDisable();
            if (_dispatcher != null)
            {
                _dispatcher.Dispatch(new BtnDisableEvent(SpinButtonState));
            }
        }

        public virtual void SetTotalWin(double amount, bool fractional)
        {
            ChangeTotalWinText(AmountToFractionalString(amount, fractional));
        }

        public virtual void SetTotalBetInfoText(double value, bool fractional)
        {
            ChangeTotalBetText(AmountToFractionalString(value, fractional));
        }

        /// <summary>
        /// Delegates to the virtual SetTotalBetInfoText, so an override of that method also changes
        /// what this one shows.
        /// </summary>
        public void SetTotalBet(double value, bool fractional) => SetTotalBetInfoText(value, fractional);

        /// <summary>
        /// Invariant culture fixes the separators whatever the device locale. For example, 1234.56
        /// becomes "1,234.56" when fractional and "1,235" when not, since "#,0" rounds to a whole
        /// number.
        /// </summary>
        protected virtual string AmountToFractionalString(double value, bool fractional)
        {
            return value.ToString(fractional ? "#,0.00" : "#,0", CultureInfo.InvariantCulture);
        }

        protected virtual void OnSkipEnable()
        {
            // nothing to do here.
        }

        protected virtual void OnSkipDisable()
        {
            // nothing to do here.
        }
    }
}
