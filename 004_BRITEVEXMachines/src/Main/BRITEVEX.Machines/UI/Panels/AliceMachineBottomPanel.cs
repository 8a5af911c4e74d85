/*
 * Drives a slot machine's bottom panel. It finds its buttons, texts and popups in a scene, turns
 * touches into plain Action events (spin, stop, bet up and down, max bet, paytable, autospin), and
 * lets a controller set each button's look through the interfaces it implements. Every wired
 * button sends its touches through one LongTapEventFilter, which tells taps from long taps.
 * _spinButtonState records which interface last set the spin button, and a tap on it is routed by
 * that state. Looks change by posting named events to each scene object's state machine. While the
 * autospin panel is open, a root touch filter closes it on touches outside the spin button and
 * panel.
 */
using System;
using System.Globalization;
using Autofac;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Events;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;
using Touch = Evtero.Input.Touch;
using RectangularTouchFilter = BRITEVEX.Shared.RectangularTouchFilter;

namespace BRITEVEX.Machines.UI.Panels
{
    /// <summary>
    /// Alice machine bottom panel.
    /// </summary>
    [SceneResource("Panels/BottomInSlot/sceneAlice@.object", ScreenConstructor.Fake)]
    public class AliceMachineBottomPanel : UIControl, IBetChangerButtonsBlock, ITotalWinInfoBlock, ITotalBetInfoBlock, ISpinButton, IStopButton, IAutoSpin, IMaxBetButton, IPaytableButton, IMaxBetTooltip
    {
        #region Fields

        private readonly Navigator _navigator;
        private readonly MachinesEventAggregator _eventAggregator;
        /// <summary>
        /// Autospin option buttons ordered fifth to first, index-aligned with
        /// _autospinsButtonLabels; IAutoSpin.Init fills them from the end.
        /// </summary>
        private readonly Button[] _autospinButtons;
        private readonly TextSceneObject[] _autospinsButtonLabels;
        /// <summary>
        /// Created on the first AddTouchHook and reused afterwards; null until the autospin panel
        /// is first shown.
        /// </summary>
        private RectangularTouchFilter _touchFilter;
        /// <summary>
        /// One instance serves every button wired here; ReleaseSpinButton clears its IsLongTap
        /// flag.
        /// </summary>
        private readonly LongTapEventFilter _longTapEventFilter;

        /// <summary>
        /// True after IAutoSpin.Init or Resume, false after Pause; gates the long-tap autospin menu
        /// and picks which of two looks the spin button gets in the Spin state.
        /// </summary>
        private bool _enableAutospin;
        /// <summary>
        /// The spin button's current role. It is set by the Enable and Disable methods of
        /// ISpinButton, IStopButton and IAutoSpin, where enable and disable set the same role and
        /// differ only in touchability and look.
        /// </summary>
        private MachineBottomPanelSpinButtonState _spinButtonState;
        /// <summary>
        /// Set when an autospin starts: true for a counted run, false for until-bonus; picks the
        /// up5/dis5 or up6/dis6 look in IAutoSpin.Enable and Disable.
        /// </summary>
        private bool _showCounter;
        /// <summary>
        /// True only when exactly four autospin values were given (5 - 4 = 1); selects the small
        /// panel in IAutoSpin.Show.
        /// </summary>
        private bool _shortPanel;

        protected SceneObject _toolTip;
        protected Button _payTableBtn;
        protected Button _maxBetBtn;
        protected TextSceneObject _winValueTxt;
        protected TextSceneObject _totalBetValueTxt;
        protected TextSceneObject _winLabelTxt;
        protected TextSceneObject _totalBetLabelTxt;
        protected Button _spinBtn;
        protected Button _betPlusBtn;
        protected Button _betMinusBtn;
        protected SceneObject _panel;
        protected SceneObject _freeSpins;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _stopNumberTxt;
        protected TextSceneObject _stopNumberTxtDisabled;
        protected Button _fifthBtn;
        protected Button _fourthBtn;
        protected Button _thirdBtn;
        protected Button _secondBtn;
        protected Button _firstBtn;
        protected TextSceneObject _freeSpinsTxt;
        protected TextSceneObject _fifthBtnBtnName;
        protected TextSceneObject _fourthBtnBtnName;
        protected TextSceneObject _thirdBtnBtnName;
        protected TextSceneObject _secondBtnBtnName;
        protected TextSceneObject _firstBtnBtnName;
        #endregion

        /// <summary>
        /// Subscribes to the controls' touch events straight away, so the controls must already be
        /// found when this runs. Each lambda reads the event field at touch time, so handlers added
        /// after construction are still raised. The filter gets a tap action and a long-tap action,
        /// with null for buttons that have no long-tap action.
        /// </summary>
        public AliceMachineBottomPanel(SceneObject rootSceneObject, Navigator navigator, MachinesEventAggregator eventAggregator)
            : base(rootSceneObject)
        {
            _navigator = navigator;
            _eventAggregator = eventAggregator;
            _longTapEventFilter = new LongTapEventFilter();
            // Both tap kinds on any wired button publish ClickBottomPanelButton, in addition to
            // the button's own action.
            _longTapEventFilter.OnLongTap += HideTournamentMenu;
            _longTapEventFilter.OnTap += HideTournamentMenu;

            _betPlusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, BetIncreaseClick, BetIncreaseLongClick);
            _betMinusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, BetDecreaseClick, BetDecreaseLongClick);
            _maxBetBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, MaxBetClick, null);
            _payTableBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, PaytableClick, null);
            _spinBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, SpinClickProvider, SpinLongClickFilter);

            // Fifth comes first so that Init can leave the leading slots unused when fewer than
            // five values are given.
            _autospinButtons = new Button[] { _fifthBtn, _fourthBtn, _thirdBtn, _secondBtn, _firstBtn };
            _autospinsButtonLabels = new[] { _fifthBtnBtnName, _fourthBtnBtnName, _thirdBtnBtnName, _secondBtnBtnName, _firstBtnBtnName };
            _spinButtonState = MachineBottomPanelSpinButtonState.Spin;
        }

        private void HideTournamentMenu()
        {
            _eventAggregator.ClickBottomPanelButton.OnNext(Unit.Nothing);
        }

        #region ISpinButton members

        /// <summary>
        /// Every event here starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action Spin = () => { };
        public event Action Stop = () => { };

        private void SpinLongClickFilter()
        {
            // The long press opens the menu only while the button acts as Spin and autospin is
            // enabled; as Stop or AutospinStop it is ignored.
            if (_spinButtonState != MachineBottomPanelSpinButtonState.Spin || !_enableAutospin)
            {
                return;
            }

            // Does not show the panel itself; it raises InvokePanel, and the panel appears when
            // IAutoSpin.Show is called.
            ShowAutospinPanel();
        }

        private void SpinClickProvider()
        {
            switch (_spinButtonState)
            {
                case MachineBottomPanelSpinButtonState.Spin:
                    Spin();
                    // Also closes the autospin panel and removes the root touch hook, in case the
                    // panel was open when spin was tapped.
                    HidePanel();
                    break;
                case MachineBottomPanelSpinButtonState.Stop:
                    Stop();
                    break;
                case MachineBottomPanelSpinButtonState.AutospinStop:
                    StopAutoSpin();
                    break;
                // A tap in the Skip state is swallowed.
                case MachineBottomPanelSpinButtonState.Skip:
                    break;

            }
        }

        void ISpinButton.Enable()
        {
            // Both looks depend on _enableAutospin: "up" when autospin is available, "up4"
            // otherwise.
            _spinButtonState = MachineBottomPanelSpinButtonState.Spin;
            _spinBtn.IsTouchable = true;
            if (_enableAutospin)
            {
                SpinBtn_Up();
            }
            else
            {
                SpinBtn_Up4();
            }
        }

        void ISpinButton.Disable()
        {
            // Disable also records Spin, so a later ISpinButton.Enable only changes touchability
            // and look.
            _spinButtonState = MachineBottomPanelSpinButtonState.Spin;
            _spinBtn.IsTouchable = false;
            if (_enableAutospin)
            {
                SpinBtn_Dis();
            }
            else
            {
                SpinBtn_Dis4();
            }
        }

        void IStopButton.Enable()
        {
            // From now on a tap raises Stop instead of Spin.
            _spinButtonState = MachineBottomPanelSpinButtonState.Stop;
            _spinBtn.IsTouchable = true;
            SpinBtn_Up2();
        }

        void IStopButton.Disable()
        {
            _spinButtonState = MachineBottomPanelSpinButtonState.Stop;
            _spinBtn.IsTouchable = false;
            SpinBtn_Dis2();
        }

        #endregion

        #region IMaxBetButton Members

        public event Action MaxBetClick = () => { };

        void IMaxBetButton.Enable()
        {
            _maxBetBtn.IsTouchable = true;
            MaxBetBtn_Up();
        }

        void IMaxBetButton.Disable()
        {
            _maxBetBtn.IsTouchable = false;
            MaxBetBtn_Dis();
        }

        #endregion

        #region IContinuationBetChanger Members

        void IBetChangerButtonsBlock.Show()
        {
        }

        /// <summary>
        /// Touchability and look are changed together for both bet buttons so they never disagree.
        /// </summary>
        void IBetChangerButtonsBlock.Disable()
        {
            _betMinusBtn.IsTouchable = false;
            _betPlusBtn.IsTouchable = false;

            BetMinusBtn_Dis();
            BetPlusBtn_Dis();
        }

        void IBetChangerButtonsBlock.Enable()
        {
            _betMinusBtn.IsTouchable = true;
            _betPlusBtn.IsTouchable = true;

            BetMinusBtn_Up();
            BetPlusBtn_Up();
        }

        public event Action BetIncreaseClick = () => { };
        public event Action BetIncreaseLongClick = () => { };
        public event Action BetDecreaseClick = () => { };
        public event Action BetDecreaseLongClick = () => { };

        #endregion

        #region ITotalWinInfoBlock Members

        public void SetTotalWin(double amount, bool fractional)
        {
            // Invariant culture with thousands separators: 1234.56 becomes "1,234.56" when
            // fractional and "1,235" otherwise; 0 gives "0.00" or "0".
            _winValueTxt.Text = amount.ToString(fractional ? "#,0.00" : "#,0", CultureInfo.InvariantCulture);
        }
        #endregion

        #region ITotalBetInfoBlock Members

        public void SetTotalBet(double value, bool fractional)
        {
            // Formats exactly like SetTotalWin, so both values keep the same style.
            _totalBetValueTxt.Text = value.ToString(fractional ? "#,0.00" : "#,0", CultureInfo.InvariantCulture);
        }

        #endregion

        #region IPaytableButton Members

        public event Action PaytableClick = () => { };

        void IPaytableButton.Enable()
        {
            _payTableBtn.IsTouchable = true;
            PayTableBtn_Up();
        }

        void IPaytableButton.Disable()
        {
            _payTableBtn.IsTouchable = false;
            PayTableBtn_Dis();
        }

        #endregion

        #region IMaxBetTooltip Members

        void IMaxBetTooltip.Show(double value)
        {
            // Lines one and three are fixed resource texts; only the second line carries the
            // amount, inserted into a format resource.
            var line1 = AppResources.Panels_BottomInSlotline_toolTipLine_YouAreAboutToBet;
            var line2 = string.Format(AppResources.Panels_CustomMaxBetTooltip_line_NCoins, value.ToCommaSeparatedString());
            var line3 = AppResources.Panels_BottomInSlotline_toolTipLine_ClickAgainToSpin;

            _line1Txt.Text = line1;
            _line2Txt.Text = line2;
            _line3Txt.Text = line3;
            // Texts are set before the show event is posted, so the tooltip appears with the new
            // amount.
            ToolTip_ShowElement();
        }

        void IMaxBetTooltip.Hide()
        {
            ToolTip_HideElement();
        }
        #endregion

        #region IAutoSpin Members

        public event Action<AutoSpinValue> AutoSpin = v => { };
        public event Action StopAutoSpin = () => { };
        public event Action InvokePanel = () => { };

        void IAutoSpin.Init(AutoSpinValue[] values)
        {
            // Must run before the panel is shown: it enables autospin, sets the labels and wires
            // the option buttons.
            _enableAutospin = true;
            // Slots before index stay unused. Example: four values give index 1, so buttons 1..4
            // (fourth to first) get values[0..3] and the fifth button is untouched. More than five
            // values would make index negative.
            var index = _autospinButtons.Length - values.Length;
            _shortPanel = index == 1;

            for (int i = index; i < _autospinButtons.Length; i++)
            {
                // value is declared inside the loop, so each button's lambda captures its own
                // entry.
                var value = values[i - index];
                // Until-bonus entries show the resource label instead of a number.
                _autospinsButtonLabels[i].Text = value.SpinUntilBonus ? AppResources.Panels_BottomInSlotline_MenuItem_UntilBonus : value.Value.ToString();
                _autospinButtons[i].TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, () =>
                {
                    // The panel is hidden after the event is raised, so AutoSpin handlers run
                    // while it is still open.
                    StartAutospin(value);
                    HidePanel();
                }, null);
            }
        }

        void IAutoSpin.Pause()
        {
            // Only the flag changes: the long-tap menu is refused and later ISpinButton calls use
            // the non-autospin looks.
            _enableAutospin = false;
        }

        void IAutoSpin.Resume()
        {
            _enableAutospin = true;
        }

        void IAutoSpin.SetSpinCount(int value)
        {
            // Both the normal and the disabled counter labels get the number, so either look shows
            // the same count.
            _stopNumberTxt.Text = value.ToString();
            _stopNumberTxtDisabled.Text = value.ToString();
        }

        void IAutoSpin.Show()
        {
            if (_shortPanel)
            {
                Panel_ShowSmallPanel();
            }
            else
            {
                Panel_ShowBigPanel();
            }
            // The touch hook is installed after the panel's show event, so a touch outside the
            // spin button and panel hides it again.
            AddTouchHook();
        }

        void IAutoSpin.Enable()
        {
            // A tap now raises StopAutoSpin; the look depends on whether the running autospin is
            // counted.
            _spinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
            _spinBtn.IsTouchable = true;
            if (_showCounter)
            {
                SpinBtn_Up5();
            }
            else
            {
                SpinBtn_Up6();
            }
        }

        void IAutoSpin.Disable()
        {
            _spinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
            _spinBtn.IsTouchable = false;
            if (_showCounter)
            {
                SpinBtn_Dis5();
            }
            else
            {
                SpinBtn_Dis6();
            }
        }

        void IAutoSpin.ReleaseSpinButton()
        {
            // Clears the long-tap flag so the cancelled press is not finished as a long tap.
            _longTapEventFilter.IsLongTap = false;
            var isTouchable = _spinBtn.IsTouchable;
            // The button is made touchable only for sending the cancel, and its previous
            // touchability is restored right after.
            _spinBtn.IsTouchable = true;
            _spinBtn.SendEvent(new CancelTouchEvent(null));
            _spinBtn.IsTouchable = isTouchable;
        }

        #endregion

        private void HidePanel()
        {
            // Hides the panel and drops the root touch hook, so touches elsewhere go through
            // normally again.
            Panel_HideElement();
            RemoveTouchHook();
        }

        private void ShowAutospinPanel()
        {
            InvokePanel();
        }

        private void AddTouchHook()
        {
            if (_touchFilter == null)
            {
                // Ignores other touches and allows only the spin button and the panel. The
                // HidePanel handler is attached once, when the filter is created, so repeated
                // shows do not stack handlers.
                _touchFilter = new RectangularTouchFilter(RectangularTouchFilter.Mode.IgnoreOtherTouches, "MachineBotomPanel", ExclusivityState.Forbident, _spinBtn, _panel);
                _touchFilter.TouchOutsideAllowedAreas += HidePanel;
            }

            // The Contains check keeps the filter from being added twice when Show is called while
            // the panel is already open.
            if (!_navigator.Root.EventFilters.Contains(_touchFilter))
            {
                _navigator.Root.EventFilters.Add(_touchFilter);
            }
        }

        private void RemoveTouchHook()
        {
            _navigator.Root.EventFilters.Remove(_touchFilter);
        }

        private void StartAutospin(AutoSpinValue value)
        {
            // Recorded before raising AutoSpin so later Enable and Disable calls pick the right
            // spin-button look.
            _showCounter = !value.SpinUntilBonus;
            AutoSpin(value);
        }

        /// <summary>
        /// Each helper below posts one named event to a scene object's state machine; the name
        /// picks the visual state, and the helper sets no touchability.
        /// </summary>
        public void ToolTip_ShowElement() { _toolTip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement"))); }

        public void ToolTip_HideElement() { _toolTip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement"))); }

        public void PayTableBtn_Up() { _payTableBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up"))); }

        public void PayTableBtn_Dis() { _payTableBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis"))); }

        public void MaxBetBtn_Up() { _maxBetBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up"))); }

        public void MaxBetBtn_Dis() { _maxBetBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis"))); }

        public void SpinBtn_Dis2() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis2"))); }

        public void SpinBtn_Dis3() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis3"))); }

        public void SpinBtn_Dis4() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis4"))); }

        public void SpinBtn_Dis5() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis5"))); }

        public void SpinBtn_Dis6() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis6"))); }

        public void SpinBtn_Up() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up"))); }

        public void SpinBtn_Up6() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up6"))); }

        public void SpinBtn_Up4() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up4"))); }

        public void SpinBtn_Up5() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up5"))); }

        public void SpinBtn_Up2() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up2"))); }

        public void SpinBtn_Up3() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up3"))); }

        public void SpinBtn_Dis() { _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis"))); }

        public void BetPlusBtn_Up() { _betPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up"))); }

        public void BetPlusBtn_Dis() { _betPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis"))); }

        public void BetMinusBtn_Up() { _betMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up"))); }

        public void BetMinusBtn_Dis() { _betMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis"))); }

        public void Panel_ShowBigPanel() { _panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowBigPanel"))); }

        public void Panel_HideElement() { _panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement"))); }

        public void Panel_ShowSmallPanel() { _panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSmallPanel"))); }

        public void FreeSpins_Default() { _freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default"))); }

        public void FreeSpins_ShowElement() { _freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement"))); }

        public void FreeSpins_HideElement() { _freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement"))); }

        /// <summary>
        /// Looks up every control by id under the root. Inner items are searched under their
        /// parents (tooltip lines, spin counters, option buttons, labels), so the parents must be
        /// found first. The base call runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _toolTip = _sceneObject.FindById<SceneObject>(FastString.Make("ToolTip"));
            _payTableBtn = _sceneObject.FindById<Button>(FastString.Make("PayTableBtn"));
            _maxBetBtn = _sceneObject.FindById<Button>(FastString.Make("MaxBetBtn"));
            _winValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("WinValueTxt"));
            _totalBetValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TotalBetValueTxt"));
            _winLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("WinLabelTxt"));
            _totalBetLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TotalBetLabelTxt"));
            _spinBtn = _sceneObject.FindById<Button>(FastString.Make("SpinBtn"));
            _betPlusBtn = _sceneObject.FindById<Button>(FastString.Make("BetPlusBtn"));
            _betMinusBtn = _sceneObject.FindById<Button>(FastString.Make("BetMinusBtn"));
            _panel = _sceneObject.FindById<SceneObject>(FastString.Make("Panel"));
            _freeSpins = _sceneObject.FindById<SceneObject>(FastString.Make("FreeSpins"));
            _line3Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _line2Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _line1Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _stopNumberTxt = _spinBtn.FindById<TextSceneObject>(FastString.Make("StopNumberTxt"));
            _stopNumberTxtDisabled = _spinBtn.FindById<TextSceneObject>(FastString.Make("StopNumberTxtDisabled"));
            _fifthBtn = _panel.FindById<Button>(FastString.Make("FifthBtn"));
            _fourthBtn = _panel.FindById<Button>(FastString.Make("FourthBtn"));
            _thirdBtn = _panel.FindById<Button>(FastString.Make("ThirdBtn"));
            _secondBtn = _panel.FindById<Button>(FastString.Make("SecondBtn"));
            _firstBtn = _panel.FindById<Button>(FastString.Make("FirstBtn"));
            _freeSpinsTxt = _freeSpins.FindById<TextSceneObject>(FastString.Make("FreeSpinsTxt"));
            _fifthBtnBtnName = _fifthBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _fourthBtnBtnName = _fourthBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _thirdBtnBtnName = _thirdBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _secondBtnBtnName = _secondBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _firstBtnBtnName = _firstBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
