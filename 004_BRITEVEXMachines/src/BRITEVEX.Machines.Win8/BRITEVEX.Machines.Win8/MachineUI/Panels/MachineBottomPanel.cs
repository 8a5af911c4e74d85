/*
 * Drives the bottom control strip of a slot machine screen, covering bet, lines, win and total-bet
 * readouts, the spin button, max bet, paytable, double and an autospin choice panel.
 * InitializeComponents finds every scene object by id. The constructor then hides the optional
 * widgets and routes all button touches through one shared long-tap filter. The game side calls
 * the many small interface methods to switch readouts and button roles, and it learns about clicks
 * through the public events. Visual states are set by posting named events to each scene object's
 * state machine. Whether touches are accepted is controlled separately through IsTouchable.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.UI.Panels
{
    using RectangularTouchFilter = BRITEVEX.Shared.RectangularTouchFilter;
	/// <summary>
	/// The attribute binds the class to the portrait scene resource, whose object ids are the ones
	/// InitializeComponents looks up.
	/// </summary>
	[SceneResource(@"Panels/BottomInSlot/scene@.object", ScreenConstructor.Portrait)]
	public class MachineBottomPanel : UIControl, ILinesChangerButtonsBlock,
		IBetChangerButtonsBlock, IMultiplierChangerButtonsBlock, ITotalWinInfoBlock, ILinesInfoBlock,
		IBetInfoBlock,
		ICoinsInfoBlock, IMultiplierInfoBlock, ITotalBetInfoBlock, ISpinButton, IStopButton, ISkipButton, IAutoSpin,
		IMaxBetButton, IPaytableButton, IMaxBetTooltip, IDoubleButton
	{

		/// <summary>
		/// Exposes the win value text object itself, not its string, so callers inside the assembly
		/// can act on that scene object directly.
		/// </summary>
		internal Evtero.Scene.SceneObject TotalWinText{
			get{
				return _winValueTxt;
			}
		}

		/// <summary>
		/// Every event here starts with an empty handler, so raising it with no subscribers does
		/// not throw a NullReferenceException.
		/// </summary>
		public event System.Action Spin = ()=>{};
		public event System.Action Stop = ()=>{};
		public event System.Action Skip = ()=>{};
		private readonly BRITEVEX.Shared.Navigator _navigator;
		private readonly MachinesEventAggregator _eventAggregator;
		/// <summary>
		/// Autospin buttons, ordered from fifth to first, and their labels in the same order.
		/// IAutoSpin.Init indexes both arrays in parallel.
		/// </summary>
		private readonly Button[] _autospinButtons;
		private readonly TextSceneObject[] _autospinsButtonLabels;
		/// <summary>
		/// One filter instance is shared by every button, so its long-tap flag is common to all of
		/// them. ReleaseSpinButton clears that flag.
		/// </summary>
		private readonly LongTapEventFilter _longTapEventFilter;
		/// <summary>
		/// Created lazily on the first AddTouchHook and then reused. It stays null until the
		/// autospin panel is first shown.
		/// </summary>
		private RectangularTouchFilter _touchFilter;
		/// <summary>
		/// Set by IDoubleButton.Show and never cleared in this class. It chooses which tooltip,
		/// plain or double, the max bet tooltip writes into.
		/// </summary>
		private bool _withDouble;
		private bool _enableAutospin;
		/// <summary>
		/// Logical role of the single spin button: Spin, Stop, Skip or AutospinStop.
		/// SpinClickProvider dispatches taps according to it.
		/// </summary>
		private MachineBottomPanelSpinButtonState _spinButtonState;
		/// <summary>
		/// False after an until-bonus autospin starts and true after a counted one. It picks
		/// between the "up5"/"dis5" and "up6"/"dis6" spin button visuals.
		/// </summary>
		private bool _showCounter;
		/// <summary>
		/// True only when exactly one autospin slot is left empty, for example four values in five
		/// buttons. Then the small panel variant is shown.
		/// </summary>
		private bool _shortPanel;
		protected SceneObject _page;
		protected TextSceneObject _winValueTxt;
		protected TextSceneObject _totalBetValueTxt;
		protected TextSceneObject _multiplierValueTxt;
		protected TextSceneObject _betValueTxt;
		protected TextSceneObject _linesValueTxt;
		protected TextSceneObject _winLabelTxt;
		protected TextSceneObject _totalBetLabelTxt;
		protected TextSceneObject _betLabelTxt;
		protected TextSceneObject _linesLabelTxt;
		protected SceneObject _separator;
		protected Button _linesMinusBtn;
		protected Button _linesPlusBtn;
		protected Button _betMinusBtn;
		protected Button _betPlusBtn;
		protected Button _spinBtn;
		protected SceneObject _panel;
		protected SceneObject _freeSpins;
		protected SceneObject _toolTipDouble;
		protected SceneObject _toolTip;
		protected Button _payTableBtnDouble;
		protected Button _payTableBtn;
		protected Button _doubleBtn;
		protected Button _maxBetBtn;
		protected Button _maxLinesBtnDouble;
		protected TextSceneObject _stopNumberTxt;
		protected TextSceneObject _stopNumberTxtDisabled;
		protected Button _fifthBtn;
		protected Button _fourthBtn;
		protected Button _thirdBtn;
		protected Button _secondBtn;
		protected Button _firstBtn;
		protected TextSceneObject _freeSpinsTxt;
		protected TextSceneObject _toolTipDoubleLine3Txt;
		protected TextSceneObject _toolTipLine3Txt;
		protected TextSceneObject _toolTipDoubleLine2Txt;
		protected TextSceneObject _toolTipLine2Txt;
		protected TextSceneObject _toolTipDoubleLine1Txt;
		protected TextSceneObject _toolTipLine1Txt;
		protected TextSceneObject _fifthBtnBtnName;
		protected TextSceneObject _fourthBtnBtnName;
		protected TextSceneObject _thirdBtnBtnName;
		protected TextSceneObject _secondBtnBtnName;
		protected TextSceneObject _firstBtnBtnName;


		/// <summary>
		/// The body reads fields that are assigned only in InitializeComponents, so those lookups
		/// must already have run when the base constructor returns.
		/// </summary>
		public MachineBottomPanel(SceneObject rootSceneObject, Navigator navigator, MachinesEventAggregator eventAggregator) : base(rootSceneObject){
			_navigator = navigator;
			_eventAggregator = eventAggregator;

			// Lines buttons, separator, bet value and multiplier value start hidden. The matching
			// Show methods of ILinesChangerButtonsBlock, IBetInfoBlock and IMultiplierInfoBlock
			// make them visible again.
			_linesMinusBtn.Visible = false;
			_linesPlusBtn.Visible = false;
			_separator.Visible = false;
			_betValueTxt.Visible = false;
			_multiplierValueTxt.Visible = false;

			// Any tap or long tap seen by the shared filter publishes ClickBottomPanelButton,
			// whichever button produced it.
			_longTapEventFilter = new LongTapEventFilter();
			_longTapEventFilter.OnLongTap += HideTournamentMenu;
			_longTapEventFilter.OnTap += HideTournamentMenu;

			// The same plus and minus buttons serve both bet and multiplier. Each touch raises the
			// bet event and then the matching multiplier event, so subscribers of both see every
			// press.
			_betPlusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, () => { BetIncreaseClick(); MultiplierIncreaseClick(); }, () => { BetIncreaseLongClick(); MultiplierIncreaseLongClick(); });
			_betMinusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, () => { BetDecreaseClick(); MultiplierDecreaseClick(); }, () => { BetDecreaseLongClick(); MultiplierDecreaseLongClick(); });
			_linesPlusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, LinesIncreaseClick, LinesIncreaseLongClick);
			_linesMinusBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, LinesDecreaseClick, LinesDecreaseLongClick);

			// Passing null as the long-tap action gives these buttons no long-press behaviour.
			// Both max bet variants raise the same MaxBetClick event.
			_maxBetBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, MaxBetClick, null);
			_maxLinesBtnDouble.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, MaxBetClick, null);

			_payTableBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, PaytableClick, null);
			_payTableBtnDouble.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, PaytableClick, null);

			_doubleBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, DoubleClick, null);

			// A tap on the spin button is dispatched by the current role. A long press may open
			// the autospin chooser.
			_spinBtn.TouchEvent += (s, e) => _longTapEventFilter.TouchEventFilter(e, SpinClickProvider, SpinLongClickFilter);

			// The array order matches the label array built just below, and IAutoSpin.Init relies
			// on that pairing.
			_autospinButtons = new[] { _fifthBtn, _fourthBtn, _thirdBtn, _secondBtn, _firstBtn };
			_autospinsButtonLabels = new[]
			{
				_fifthBtnBtnName, _fourthBtnBtnName, _thirdBtnBtnName,
				_secondBtnBtnName, _firstBtnBtnName
			};

			// The panel starts in the Spin role, before any interface has changed it.
			_spinButtonState = MachineBottomPanelSpinButtonState.Spin;
		}

		private void HideTournamentMenu(){
			_eventAggregator.ClickBottomPanelButton.OnNext(Unit.Nothing);
		}

		/// <summary>
		/// The long press is ignored unless the button is in the Spin role and autospin is enabled.
		/// For example, after IAutoSpin.Pause a long press does nothing.
		/// </summary>
		private void SpinLongClickFilter(){
			if (_spinButtonState != MachineBottomPanelSpinButtonState.Spin || !_enableAutospin) return;
			ShowAutospinPanel();
		}

		/// <summary>
		/// Only the Spin case also hides the autospin panel, because a manual spin closes the
		/// chooser. The other roles just raise their event.
		/// </summary>
		private void SpinClickProvider(){
			switch (_spinButtonState)
			{
				case MachineBottomPanelSpinButtonState.Spin:
					Spin();
					HidePanel();
					break;
				case MachineBottomPanelSpinButtonState.Stop:
					Stop();
					break;
				case MachineBottomPanelSpinButtonState.Skip:
					Skip();
					break;
				case MachineBottomPanelSpinButtonState.AutospinStop:
					StopAutoSpin();
					break;
			}
		}

		/// <summary>
		/// The visual state depends on autospin availability: "up" when autospin is enabled and
		/// "up4" otherwise. Disable pairs these with "dis" and "dis4".
		/// </summary>
		void ISpinButton.Enable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Spin;
			_spinBtn.IsTouchable = true;
			if (_enableAutospin)
				SpinBtn_Up();
			else
				SpinBtn_Up4();
		}

		/// <summary>
		/// The role is set even while disabling, so it keeps tracking the last interface that
		/// claimed the button, and SpinLongClickFilter still checks against Spin.
		/// </summary>
		void ISpinButton.Disable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Spin;
			_spinBtn.IsTouchable = false;

			if (_enableAutospin)
				SpinBtn_Dis();
			else

				SpinBtn_Dis4();
		}

		/// <summary>
		/// Stop and Skip share the physical spin button. Each sets its own role and posts its own
		/// pair of states: "up2"/"dis2" for Stop and "up3"/"dis3" for Skip.
		/// </summary>
		void IStopButton.Enable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Stop;
			_spinBtn.IsTouchable = true;
			SpinBtn_Up2();
		}

		void IStopButton.Disable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Stop;
			_spinBtn.IsTouchable = false;
			SpinBtn_Dis2();
		}

		void ISkipButton.Enable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Skip;
			_spinBtn.IsTouchable = true;
			SpinBtn_Up3();
		}

		void ISkipButton.Disable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.Skip;
			_spinBtn.IsTouchable = false;
			SpinBtn_Dis3();
		}

		public event System.Action MaxBetClick = () => { };

		/// <summary>
		/// Both max bet variants are switched together, so either page layout shows the same
		/// availability.
		/// </summary>
		void IMaxBetButton.Enable(){
			_maxBetBtn.IsTouchable = true;
			_maxLinesBtnDouble.IsTouchable = true;
			MaxBetBtn_Up();
			MaxLinesBtnDouble_Up();
		}

		void IMaxBetButton.Disable(){
			_maxBetBtn.IsTouchable = false;
			_maxLinesBtnDouble.IsTouchable = false;
			MaxBetBtn_Dis();
			MaxLinesBtnDouble_Dis();
		}

		public event System.Action PaytableClick = () => { };

		void IPaytableButton.Enable(){
			_payTableBtn.IsTouchable = true;
			_payTableBtnDouble.IsTouchable = true;
			PayTableBtn_Up();
			PayTableBtnDouble_Up();
		}

		void IPaytableButton.Disable(){
			_payTableBtn.IsTouchable = false;
			_payTableBtnDouble.IsTouchable = false;
			PayTableBtn_Dis();
			PayTableBtnDouble_Dis();
		}

		public event System.Action DoubleClick = () => { };

		/// <summary>
		/// Switches the page to its double layout. From then on the paytable, max-lines and tooltip
		/// variants marked Double are the ones in use.
		/// </summary>
		void IDoubleButton.Show(){
			Page_Double();
			_withDouble = true;
		}

		void IDoubleButton.Enable(){
			_doubleBtn.IsTouchable = true;
			DoubleBtn_Up();
		}

		void IDoubleButton.Disable(){
			_doubleBtn.IsTouchable = false;
			DoubleBtn_Dis();
		}

		/// <summary>
		/// Lines and coins share one label and one value text. The Show called last decides the
		/// label, and SetLines or SetCoins writes into the same field.
		/// </summary>
		void ILinesInfoBlock.Show(){
			_linesLabelTxt.Text = AppResources.Lines;
		}

		public void SetLines(int count){
			_linesValueTxt.Text = count.ToCommaSeparatedString();
		}

		void ICoinsInfoBlock.Show(){
			_linesLabelTxt.Text = AppResources.Coins;
		}

		void ICoinsInfoBlock.SetCoins(double value){
			_linesValueTxt.Text = value.ToCommaSeparatedString();
		}

		/// <summary>
		/// Multiplier and bet share the bet label. The last Show wins the label, while each keeps
		/// its own value text.
		/// </summary>
		void IMultiplierInfoBlock.Show(){
			_multiplierValueTxt.Visible = true;
			_betLabelTxt.Text = AppResources.Multiplier;
		}

		public void SetMultiplier(int value){
			_multiplierValueTxt.Text = "x" + value.ToCommaSeparatedString();
		}

		void IBetInfoBlock.Show(){
			_betValueTxt.Visible = true;
			_betLabelTxt.Text = AppResources.Bet;

		}

		/// <summary>
		/// Values below 1 keep two decimals and others are rounded to whole numbers with comma
		/// grouping. For example, 0.5 gives "0.50" and 1234.4 gives "1,234". InvariantCulture fixes
		/// the separators whatever the device locale.
		/// </summary>
		public void SetBet(double value){
			_betValueTxt.Text = value.ToString(value < 1 ? "#,0.00" : "#,0",
				System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Unlike SetBet, the caller decides here whether decimals are shown. For example, 12.5
		/// with fractional false gives "13", and with true gives "12.50".
		/// </summary>
		public void SetTotalBet(double value, bool fractional){
			_totalBetValueTxt.Text = value.ToString(fractional ? "#,0.00" : "#,0",
					System.Globalization.CultureInfo.InvariantCulture);
		}

		public void SetTotalWin(double amount, bool fractional){
			_winValueTxt.Text = amount.ToString(fractional ? "#,0.00" : "#,0",
					System.Globalization.CultureInfo.InvariantCulture);
		}


		/// <summary>
		/// Raised from the bet plus and minus buttons together with the bet events, since the
		/// multiplier has no buttons of its own.
		/// </summary>
		public event System.Action MultiplierIncreaseClick = () => { };
		public event System.Action MultiplierDecreaseClick = () => { };
		public event System.Action MultiplierIncreaseLongClick = () => { };
		public event System.Action MultiplierDecreaseLongClick = () => { };



		void IMultiplierChangerButtonsBlock.Show(){

		}

		/// <summary>
		/// Identical to the bet block's Enable and Disable because both interfaces drive the same
		/// two buttons. Disabling through either one also disables the other role.
		/// </summary>
		void IMultiplierChangerButtonsBlock.Enable(){
			_betMinusBtn.IsTouchable = true;
			_betPlusBtn.IsTouchable = true;
			BetMinusBtn_Up();
			BetPlusBtn_Up();
		}

		void IMultiplierChangerButtonsBlock.Disable(){
			_betMinusBtn.IsTouchable = false;
			_betPlusBtn.IsTouchable = false;
			BetMinusBtn_Dis();
			BetPlusBtn_Dis();
		}

		void IBetChangerButtonsBlock.Show(){

		}

		void IBetChangerButtonsBlock.Disable(){
			_betMinusBtn.IsTouchable = false;
			_betPlusBtn.IsTouchable = false;
			BetMinusBtn_Dis();
			BetPlusBtn_Dis();
		}

		void IBetChangerButtonsBlock.Enable(){
			_betMinusBtn.IsTouchable = true;
			_betPlusBtn.IsTouchable = true;
			BetMinusBtn_Up();
			BetPlusBtn_Up();
		}

		public event System.Action BetIncreaseClick = () => { };
		public event System.Action BetIncreaseLongClick = () => { };
		public event System.Action BetDecreaseClick = () => { };
		public event System.Action BetDecreaseLongClick = () => { };

		void ILinesChangerButtonsBlock.Show(){
			_linesMinusBtn.Visible = true;
			_linesPlusBtn.Visible = true;
			_separator.Visible = true;
		}

		void ILinesChangerButtonsBlock.Enable(){
			_linesMinusBtn.IsTouchable = true;
			_linesPlusBtn.IsTouchable = true;
			LinesMinusBtn_Up();
			LinesPlusBtn_Up();
		}

		void ILinesChangerButtonsBlock.Disable(){
			_linesMinusBtn.IsTouchable = false;
			_linesPlusBtn.IsTouchable = false;
			LinesMinusBtn_Dis();
			LinesPlusBtn_Dis();
		}

		public event System.Action LinesIncreaseClick = () => { };
		public event System.Action LinesDecreaseClick = () => { };
		public event System.Action LinesIncreaseLongClick = () => { };
		public event System.Action LinesDecreaseLongClick = () => { };


		/// <summary>
		/// The tooltip text is built the same way for both layouts. Only the target text objects
		/// and the state machine that receives "ShowElement" depend on _withDouble.
		/// </summary>
		void IMaxBetTooltip.Show(double value){
			var line1 = AppResources.Panels_BottomInSlotline_toolTipLine_YouAreAboutToBet;
			var line2 = string.Format(AppResources.Panels_CustomMaxBetTooltip_line_NCoins, value.ToCommaSeparatedString());
			var line3 = AppResources.Panels_BottomInSlotline_toolTipLine_ClickAgainToSpin;
			if (!_withDouble){
				_toolTipLine1Txt.Text = line1;
				_toolTipLine2Txt.Text = line2;
				_toolTipLine3Txt.Text = line3;
				ToolTip_ShowElement();
				return;
			}
			_toolTipDoubleLine1Txt.Text = line1;
			_toolTipDoubleLine2Txt.Text = line2;
			_toolTipDoubleLine3Txt.Text = line3;
			ToolTipDouble_ShowElement();
		}

		/// <summary>
		/// The tooltip that is hidden is chosen by the same _withDouble flag as in Show, so a
		/// layout switch in between would hide the other tooltip.
		/// </summary>
		void IMaxBetTooltip.Hide(){
			if (!_withDouble){
				ToolTip_HideElement();
				return;
			}
			ToolTipDouble_HideElement();
		}

		/// <summary>
		/// AutoSpin carries the chosen value. StopAutoSpin is raised when the spin button is tapped
		/// in the AutospinStop role. InvokePanel asks the owner to open the chooser.
		/// </summary>
		public event System.Action<AutoSpinValue> AutoSpin = s=>{};
		public event System.Action StopAutoSpin = ()=>{};

		public event System.Action InvokePanel = () => { };

		/// <summary>
		/// Marks autospin as available and binds the given values to the trailing buttons, filling
		/// the ones nearest the end.
		/// </summary>
		void IAutoSpin.Init(AutoSpinValue[] values){
			_enableAutospin = true;

			// Example: with five buttons and four values, padding is 1. Buttons at indexes 1 to 4
			// (fourth to first) receive values 0 to 3, and the fifth button keeps its scene label.
			var padding = _autospinButtons.Length - values.Length;
			// Any padding other than exactly 1, including 0 or 2, leaves the big panel selected.
			_shortPanel = padding == 1;
			for (var i = padding; i < _autospinButtons.Length; i++)
			{
				var value = values[i - padding];
				// An until-bonus value shows the resource text. Any other value shows its spin
				// count, for example "25".
				_autospinsButtonLabels[i].Text = value.SpinUntilBonus ? AppResources.Panels_BottomInSlotline_MenuItem_UntilBonus : value.Value.ToString();
				// The value is declared inside the loop, so each handler captures its own value
				// rather than the last one. A tap starts autospin and then hides the panel.
				_autospinButtons[i].TouchEvent += (s, e) =>
					_longTapEventFilter.TouchEventFilter(e, () =>
					{
						StartAutospin(value);
						HidePanel();
					}, null);
			}
		}

		/// <summary>
		/// Pause and Resume only toggle the flag. It gates the long press and selects the spin
		/// button visuals the next time ISpinButton is enabled or disabled.
		/// </summary>
		void IAutoSpin.Pause(){
			_enableAutospin = false;
		}

		void IAutoSpin.Resume(){
			_enableAutospin = true;
		}

		/// <summary>
		/// Both the enabled and disabled counter texts on the spin button get the same number, so
		/// the count stays correct whichever state is showing.
		/// </summary>
		void IAutoSpin.SetSpinCount(int value){
			_stopNumberTxt.Text = value.ToString();
			_stopNumberTxtDisabled.Text = value.ToString();

		}

		/// <summary>
		/// Shows the small or big chooser according to Init, then installs the outside-touch hook
		/// so that a touch elsewhere closes it.
		/// </summary>
		void IAutoSpin.Show(){
			if (_shortPanel) Panel_ShowSmallPanel(); else Panel_ShowBigPanel();
			AddTouchHook();
		}

		/// <summary>
		/// Claims the spin button for stopping autospin. The counter variant "up5"/"dis5" is used
		/// for counted runs and "up6"/"dis6" for until-bonus runs.
		/// </summary>
		void IAutoSpin.Enable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
			_spinBtn.IsTouchable = true;
			if (_showCounter)
				SpinBtn_Up5();
			else
				SpinBtn_Up6();
		}

		void IAutoSpin.Disable(){
			_spinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
			_spinBtn.IsTouchable = false;

			if (_showCounter)
				SpinBtn_Dis5();
			else
				SpinBtn_Dis6();
		}

		/// <summary>
		/// Clears the shared long-tap flag so the held press does not carry on as a long tap.
		/// </summary>
		void IAutoSpin.ReleaseSpinButton(){
			_longTapEventFilter.IsLongTap = false;
			var state = _spinBtn.IsTouchable;
			_spinBtn.IsTouchable = true;
			// Touchability is forced on only while the cancel event is sent, then restored, so the
			// button's enabled state is left as it was.
			_spinBtn.SendEvent(new CancelTouchEvent(null));
			_spinBtn.IsTouchable = state;
		}

		/// <summary>
		/// Hides the chooser and detaches the outside-touch filter. It is reached from a spin tap,
		/// an autospin choice and a touch outside the allowed area.
		/// </summary>
		private void HidePanel(){
			Panel_HideElement();
			RemoveTouchHook();
		}

		/// <summary>
		/// Only raises InvokePanel. The panel is drawn when the owner calls IAutoSpin.Show.
		/// </summary>
		private void ShowAutospinPanel(){
			InvokePanel();
		}

		/// <summary>
		/// Touches are allowed inside the spin button and the panel area. A touch anywhere else
		/// raises TouchOutsideAllowedAreas, which hides the panel.
		/// </summary>
		private void AddTouchHook(){
			if (_touchFilter == null)
			{
				_touchFilter = new RectangularTouchFilter(RectangularTouchFilter.Mode.Exclusive, "MachineBotomPanel", ExclusivityState.AllowedArea, _spinBtn, _panel);
				_touchFilter.TouchOutsideAllowedAreas += HidePanel;
			}
			// The Contains check keeps repeated Show calls from registering the same filter twice
			// on the root.
			if (!_navigator.Root.EventFilters.Contains(_touchFilter))
				_navigator.Root.EventFilters.Add(_touchFilter);
		}

		private void RemoveTouchHook(){
			_navigator.Root.EventFilters.Remove(_touchFilter);
		}

		/// <summary>
		/// Records whether the counter should be shown before raising AutoSpin, so handlers that
		/// call IAutoSpin.Enable already see the right flag.
		/// </summary>
		private void StartAutospin(AutoSpinValue value){
			_showCounter = !value.SpinUntilBonus;
			AutoSpin(value);
		}

		#region Менеджер состояний

		#region PageEvents

		/// <summary>
		/// Page layout switch. Only the "double" event is posted within this class, through
		/// IDoubleButton.Show.
		/// </summary>
		public void Page_Double()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("double")));
		}

		public void Page_Single()
		{
			_page.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("single")));
		}

		#region BothElementsEvents

		/// <summary>
		/// The two tooltips are separate scene objects under the page, each driven by its own
		/// "ShowElement"/"HideElement" events.
		/// </summary>
		public void ToolTipDouble_ShowElement()
		{
			_toolTipDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}

		public void ToolTipDouble_HideElement()
		{
			_toolTipDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}


		public void ToolTip_ShowElement()
		{
			_toolTip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}

		public void ToolTip_HideElement()
		{
			_toolTip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}

		#endregion

		#endregion

		#region PayTableBtnDoubleEvents

		/// <summary>
		/// Each button helper below posts "up" for the active look or "dis" for the disabled look.
		/// The IsTouchable changes that go with them are made by the callers.
		/// </summary>
		public void PayTableBtnDouble_Up()
		{
			_payTableBtnDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void PayTableBtnDouble_Dis()
		{
			_payTableBtnDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region PayTableBtnEvents

		public void PayTableBtn_Up()
		{
			_payTableBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void PayTableBtn_Dis()
		{
			_payTableBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region DoubleBtnEvents

		public void DoubleBtn_Up()
		{
			_doubleBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void DoubleBtn_Dis()
		{
			_doubleBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region MaxBetBtnEvents

		public void MaxBetBtn_Up()
		{
			_maxBetBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void MaxBetBtn_Dis()
		{
			_maxBetBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region MaxLinesBtnDouble

		public void MaxLinesBtnDouble_Up()
		{
			_maxLinesBtnDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void MaxLinesBtnDouble_Dis()
		{
			_maxLinesBtnDouble.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region LinesBtnEvents

		public void LinesMinusBtn_Up()
		{
			_linesMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void LinesMinusBtn_Dis()
		{
			_linesMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		public void LinesPlusBtn_Up()
		{
			_linesPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void LinesPlusBtn_Dis()
		{
			_linesPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region BetButtonsEvents

		public void BetMinusBtn_Up()
		{
			_betMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void BetMinusBtn_Dis()
		{
			_betMinusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		public void BetPlusBtn_Up()
		{
			_betPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void BetPlusBtn_Dis()
		{
			_betPlusBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region SpinBtnEvent

		/// <summary>
		/// The spin button accepts numbered variants of "up"/"dis". The role methods above pick the
		/// suffix: none or 4 for Spin, 2 for Stop, 3 for Skip, and 5 or 6 for AutospinStop.
		/// </summary>
		public void SpinBtn_Dis2()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis2")));
		}

		public void SpinBtn_Dis3()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis3")));
		}

		public void SpinBtn_Dis4()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis4")));
		}

		public void SpinBtn_Dis5()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis5")));
		}

		public void SpinBtn_Dis6()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis6")));
		}

		public void SpinBtn_Up()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up")));
		}

		public void SpinBtn_Up6()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up6")));
		}

		public void SpinBtn_Up4()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up4")));
		}

		public void SpinBtn_Up5()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up5")));
		}

		public void SpinBtn_Up2()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up2")));
		}

		public void SpinBtn_Up3()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("up3")));
		}

		public void SpinBtn_Dis()
		{
			_spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("dis")));
		}

		#endregion

		#region PanelEvents

		/// <summary>
		/// Panel visibility states. "ShowBigPanel" and "ShowSmallPanel" come from IAutoSpin.Show,
		/// and "HideElement" comes from HidePanel.
		/// </summary>
		public void Panel_ShowBigPanel()
		{
			_panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowBigPanel")));
		}

		public void Panel_HideElement()
		{
			_panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}

		public void Panel_ShowSmallPanel()
		{
			_panel.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowSmallPanel")));
		}

		#endregion

		#region FreeSpinsEvents

		public void FreeSpins_Default()
		{
			_freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
		}

		public void FreeSpins_ShowElement()
		{
			_freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")));
		}

		public void FreeSpins_HideElement()
		{
			_freeSpins.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")));
		}

		#endregion

		#endregion

		/// <summary>
		/// Resolves widgets by id, searching from the root or from a parent already found. That
		/// makes the order matter: _page, _spinBtn, _panel, _freeSpins and the tooltips must be
		/// assigned before their children are looked up.
		/// </summary>
		protected override void InitializeComponents(){
			_page = _sceneObject.FindById<SceneObject>(FastString.Make("Page"));
			_winValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("WinValueTxt"));
			_totalBetValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TotalBetValueTxt"));
			_multiplierValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("MultiplierValueTxt"));
			_betValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("BetValueTxt"));
			_linesValueTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("LinesValueTxt"));
			_winLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("WinLabelTxt"));
			_totalBetLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TotalBetLabelTxt"));
			_betLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("BetLabelTxt"));
			_linesLabelTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("LinesLabelTxt"));
			_separator = _sceneObject.FindById<SceneObject>(FastString.Make("Separator"));
			_linesMinusBtn = _sceneObject.FindById<Button>(FastString.Make("LinesMinusBtn"));
			_linesPlusBtn = _sceneObject.FindById<Button>(FastString.Make("LinesPlusBtn"));
			_betMinusBtn = _sceneObject.FindById<Button>(FastString.Make("BetMinusBtn"));
			_betPlusBtn = _sceneObject.FindById<Button>(FastString.Make("BetPlusBtn"));
			_spinBtn = _sceneObject.FindById<Button>(FastString.Make("SpinBtn"));
			_panel = _sceneObject.FindById<SceneObject>(FastString.Make("Panel"));
			_freeSpins = _sceneObject.FindById<SceneObject>(FastString.Make("FreeSpins"));
			// These lookups search within _page, which holds the single and double variants of the
			// tooltips and buttons.
			_toolTipDouble = _page.FindById<SceneObject>(FastString.Make("ToolTipDouble"));
			_toolTip = _page.FindById<SceneObject>(FastString.Make("ToolTip"));
			_payTableBtnDouble = _page.FindById<Button>(FastString.Make("PayTableBtnDouble"));
			_payTableBtn = _page.FindById<Button>(FastString.Make("PayTableBtn"));
			_doubleBtn = _page.FindById<Button>(FastString.Make("DoubleBtn"));
			_maxBetBtn = _page.FindById<Button>(FastString.Make("MaxBetBtn"));
			_maxLinesBtnDouble = _page.FindById<Button>(FastString.Make("MaxLinesBtnDouble"));
			// The counter texts live inside the spin button, so the search is scoped to it.
			_stopNumberTxt = _spinBtn.FindById<TextSceneObject>(FastString.Make("StopNumberTxt"));
			_stopNumberTxtDisabled = _spinBtn.FindById<TextSceneObject>(FastString.Make("StopNumberTxtDisabled"));
			_fifthBtn = _panel.FindById<Button>(FastString.Make("FifthBtn"));
			_fourthBtn = _panel.FindById<Button>(FastString.Make("FourthBtn"));
			_thirdBtn = _panel.FindById<Button>(FastString.Make("ThirdBtn"));
			_secondBtn = _panel.FindById<Button>(FastString.Make("SecondBtn"));
			_firstBtn = _panel.FindById<Button>(FastString.Make("FirstBtn"));
			_freeSpinsTxt = _freeSpins.FindById<TextSceneObject>(FastString.Make("FreeSpinsTxt"));
			// Both tooltips use the same child ids. Searching within each tooltip keeps their line
			// texts apart.
			_toolTipDoubleLine3Txt = _toolTipDouble.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
			_toolTipLine3Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
			_toolTipDoubleLine2Txt = _toolTipDouble.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_toolTipLine2Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_toolTipDoubleLine1Txt = _toolTipDouble.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_toolTipLine1Txt = _toolTip.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			_fifthBtnBtnName = _fifthBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			_fourthBtnBtnName = _fourthBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			_thirdBtnBtnName = _thirdBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			_secondBtnBtnName = _secondBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			_firstBtnBtnName = _firstBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			// The base initialization runs last, after every field here has been assigned.
			base.InitializeComponents();
		}
	}
}
