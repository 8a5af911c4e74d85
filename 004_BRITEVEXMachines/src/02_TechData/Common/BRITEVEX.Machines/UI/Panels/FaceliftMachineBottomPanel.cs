/*
 * Drives a slot machine's bottom bar built from a V3 scene: it looks up named scene nodes, turns
 * touches on the bet, max bet, paytable, spin and autospin buttons into C# events, and changes
 * button visuals by sending string events to each node's state machine. Every button touch passes
 * through one shared LongTapEventFilter, which separates taps from long presses and also raises
 * the aggregator's bottom panel click. The inherited SpinButtonState decides what the spin button
 * does: a tap spins, stops, skips or ends autospin, and a long press in Spin state asks for the
 * autospin menu. Win and bet texts live in two BottomPanelContext sets, one per orientation; the
 * setters write both sets and the getters read the one chosen by ChangeOrientation. Once shown,
 * the autospin menu installs an exclusive touch filter on the navigator root that closes the menu
 * on any touch outside the spin button and the menu.
 */
using System;
using System.Collections.Generic;
using ContentSystem.Scenes;
using Core.Utils;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Events.Filters;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Input;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.UI.Panels
{
	/// <summary>
	/// The constructor body subscribes to node touch events and builds contexts from node fields,
	/// so every node field must already hold the node that InitializeComponents found by the time
	/// that body runs.
	/// </summary>
	[SceneResource("BottomBarInSlotFacelift/sceneFacelift@.object", ScreenConstructor.Static, SceneVersion.V3)]
	public class FaceliftMachineBottomPanel : AbstractCustomMachineBottomPanel, IBetChangerButtonsBlock, IAutoSpin, IMaxBetButton, IPaytableButton, IMaxBetTooltip, IFreespinIndicator,
		IMultiplierChangerButtonsBlock
	{
		/// <summary>
		/// InitHolderMatchingPattern searches node ids for this substring; any id that contains it,
		/// at any position, is registered as a holder.
		/// </summary>
		private const string ExternalHolderIdPattern = "external_holder_";
		private readonly Navigator _navigator;
		private readonly RectangularTouchFilter.Factory _rectangularTouchFilterFactory;
		private readonly MachinesEventAggregator _eventAggregator;
		/// <summary>
		/// The constructor fills this array in reverse order, fifth button first, so IAutoSpin.Init
		/// can fill its tail and leave the leading slots unused when fewer values arrive.
		/// </summary>
		private readonly ButtonNode[] _autospinButtons;
		/// <summary>
		/// Parallel to _autospinButtons: index i here is the label of the button at index i there.
		/// </summary>
		private readonly BitmapTextNode[] _autospinsButtonLabels;
		/// <summary>
		/// One instance serves every button, so its IsLongTap flag is shared by all of them;
		/// IAutoSpin.ReleaseSpinButton clears it.
		/// </summary>
		private readonly LongTapEventFilter _longTapEventFilter;
		/// <summary>
		/// AddTouchHook creates this filter on first use and reuses it afterwards; it stays null
		/// until the autospin menu is first shown.
		/// </summary>
		private RectangularTouchFilter _touchFilter;
		private BottomPanelContext _bottomPanelContextPortrait;
		private BottomPanelContext _bottomPanelContextLandscape;
		/// <summary>
		/// Holds either the portrait or the landscape context; TotalWinText, TotalBetText and
		/// WinLabel read through it.
		/// </summary>
		private BottomPanelContext _currentBottomPanelContext;
		/// <summary>
		/// Set to true by IAutoSpin.Init or Resume and to false by Pause; it gates the long press
		/// menu and chooses between spin button visual variants.
		/// </summary>
		private bool _enableAutospin;
		/// <summary>
		/// StartAutospin sets this to false for an until-bonus run and to true for a counted run;
		/// it selects between the variant 5 and variant 6 spin button events.
		/// </summary>
		private bool _showCounter;
		/// <summary>
		/// True only when exactly four autospin values were given, which selects the small menu
		/// layout.
		/// </summary>
		private bool _shortPanel;
		public ControlNode _freeSpins;
		public RasterizerNode _clipNode;
		public WidgetNode _spinBtn;
		public ButtonNode _payTableBtn;
		public ButtonNode _maxBetBtn;
		public ButtonNode _betMinusBtn;
		public ButtonNode _betPlusBtn;
		public ContainerNode _external_holder_bottom_panel_win_area_back;
		public BitmapTextNode _totalBetLabelTxt;
		public ControlNode _winLabel;
		public ControlNode _winValue;
		public BitmapTextNode _totalBetValueTxt;
		public ContainerNode _external_holder_bottom_panel_win_area_front;
		public ControlNode _bottomPanelBlock;
		public ControlNode _toolTip;
		public ControlNode _toolTip_slotoBattl;
		public ContainerNode _higher_max_bet_single;
		public ContainerNode _higher_max_bet_double;
		public ControlNode _winLabelPortrait;
		public ControlNode _winValuePortrait;
		public BitmapTextNode _totalBetPortraitValueTxt;
		public WidgetNode _panel;
		public ButtonNode _landscape;
		public ButtonNode _portrait;
		public ContainerNode _container;
		public BitmapTextNode _line1Txt;
		public BitmapTextNode _line2Txt;
		public BitmapTextNode _line3Txt;
		public IReadOnlyCollection<WidgetNode> _freeSpinsFreeSpinTouchObject;
		public IReadOnlyCollection<BitmapTextNode> _freeSpinsFreeSpinsTxt;
		public BitmapTextNode _winLabelWinLabelTxt;
		public BitmapTextNode _winLabelPortraitWinLabelTxt;
		public BitmapTextNode _winLabelWinLabelTxtDefault;
		public BitmapTextNode _winLabelPortraitWinLabelTxtDefault;
		public BitmapTextNode _winValueWinValueTxtDefault;
		public BitmapTextNode _winValuePortraitWinValueTxtDefault;
		public BitmapTextNode _winValueWinValueTxt;
		public BitmapTextNode _winValuePortraitWinValueTxt;
		public ButtonNode _firstBtn;
		public ButtonNode _secondBtn;
		public ButtonNode _thirdBtn;
		public ButtonNode _fourthBtn;
		public ButtonNode _fifthBtn;
		public BitmapTextNode _stopNumberTxt;
		public BitmapTextNode _stopNumberTxtDisabled;
		public BitmapTextNode _firstBtnBtnName;
		public BitmapTextNode _secondBtnBtnName;
		public BitmapTextNode _thirdBtnBtnName;
		public BitmapTextNode _fourthBtnBtnName;
		public BitmapTextNode _fifthBtnBtnName;
		/// <summary>
		/// A recursive walk fills this once at the end of the constructor; it is keyed by node id,
		/// so a later node with the same id replaces an earlier one.
		/// </summary>
		public ConcurrentDictionary<string, ContainerNode> Holders { get; } = new ConcurrentDictionary<string, ContainerNode>();
		/// <summary>
		/// Each event starts with an empty delegate, so it can be invoked without a null check even
		/// when nobody has subscribed. The plus and minus buttons raise these Multiplier events
		/// together with the matching Bet events.
		/// </summary>
		public event Action MultiplierIncreaseClick = delegate
		{
		};
		public event Action MultiplierDecreaseClick = delegate
		{
		};
		public event Action MultiplierIncreaseLongClick = delegate
		{
		};
		public event Action MultiplierDecreaseLongClick = delegate
		{
		};
		public event Action MultiplierIncreaseLongTapUpEvent = delegate
		{
		};
		public event Action MultiplierDecreaseLongTapUpEvent = delegate
		{
		};
		public event Action MaxBetClick = delegate
		{
		};
		public event Action BetIncreaseClick = delegate
		{
		};
		public event Action BetIncreaseLongClick = delegate
		{
		};
		public event Action BetDecreaseClick = delegate
		{
		};
		public event Action BetDecreaseLongClick = delegate
		{
		};
		public event Action BetIncreaseLongTapUpEvent = delegate
		{
		};
		public event Action BetDecreaseLongTapUpEvent = delegate
		{
		};
		public event Action PaytableClick = delegate
		{
		};
		/// <summary>
		/// Raised with the AutoSpinValue captured for the autospin menu button that was tapped.
		/// </summary>
		public event Action<AutoSpinValue> AutoSpin = delegate
		{
		};
		public event Action StopAutoSpin = delegate
		{
		};
		/// <summary>
		/// Raised by a long press on the spin button; the menu itself appears only through
		/// IAutoSpin.Show.
		/// </summary>
		public event Action InvokePanel = delegate
		{
		};
		public FaceliftMachineBottomPanel(ContainerNode rootSceneObject, Navigator navigator, RectangularTouchFilter.Factory rectangularTouchFilterFactory,
			MachinesEventAggregator eventAggregator, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
		{
			_navigator = navigator;
			_rectangularTouchFilterFactory = rectangularTouchFilterFactory;
			_eventAggregator = eventAggregator;
			// One filter serves all buttons; its tap and long tap notifications both raise the
			// aggregator's bottom panel click, in addition to the per-button actions passed to
			// TouchEventFilter.
			_longTapEventFilter = new LongTapEventFilter();
			_longTapEventFilter.OnLongTap += HideTournamentMenu;
			_longTapEventFilter.OnTap += HideTournamentMenu;
			// On the plus button, a tap, a long press and the release after a long press each
			// raise the Bet event and then the Multiplier event, in that order.
			_betPlusBtn.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, delegate
				{
					BetIncreaseClick();
					MultiplierIncreaseClick();
				}, delegate
				{
					BetIncreaseLongClick();
					MultiplierIncreaseLongClick();
				}, delegate
				{
					BetIncreaseLongTapUpEvent();
					MultiplierIncreaseLongTapUpEvent();
				});
			};
			// The minus button mirrors the plus button with the Decrease events.
			_betMinusBtn.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, delegate
				{
					BetDecreaseClick();
					MultiplierDecreaseClick();
				}, delegate
				{
					BetDecreaseLongClick();
					MultiplierDecreaseLongClick();
				}, delegate
				{
					BetDecreaseLongTapUpEvent();
					MultiplierDecreaseLongTapUpEvent();
				});
			};
			// Max bet and paytable pass only a tap action, so a long press on them raises none of
			// their own events.
			_maxBetBtn.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, MaxBetClick);
			};
			_payTableBtn.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, PaytableClick);
			};
			// Landscape and portrait are the two faces of the spin widget; both send taps to
			// SpinClickProvider and long presses to SpinLongClickFilter, so the behaviour is the
			// same in either orientation.
			_landscape.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, SpinClickProvider, SpinLongClickFilter);
			};
			_portrait.TouchEvent += (w, e) =>
			{
				_longTapEventFilter.TouchEventFilter(e, SpinClickProvider, SpinLongClickFilter);
			};
			// The reverse order lets IAutoSpin.Init, which fills from index delta upward, leave
			// the first entries here empty when fewer values are given.
			_autospinButtons = new ButtonNode[] { _fifthBtn, _fourthBtn, _thirdBtn, _secondBtn, _firstBtn };
			_autospinsButtonLabels = new BitmapTextNode[] { _fifthBtnBtnName, _fourthBtnBtnName, _thirdBtnBtnName, _secondBtnBtnName, _firstBtnBtnName };
			// Starts in Spin state, so the first tap spins.
			SpinButtonState = MachineBottomPanelSpinButtonState.Spin;
			// Both contexts must exist before ChangeOrientation runs, because it only picks one of
			// them; without them the current context would be null and TotalWinText would fail.
			CreateBottomPanelPortraitContext();
			CreateBottomPanelLandscapeContext();
			// Landscape is the default until a caller changes the orientation.
			ChangeOrientation(GameOrientation.Landscape);
			// The holder scan runs last, over the fully loaded scene.
			InitializeHolders();
		}
		
		private void InitializeHolders() => InitHolderMatchingPattern(Children);
		/// <summary>
		/// Walks the tree depth first, checking each node before its children, so a holder nested
		/// inside another holder is registered too. The recursion stops at nodes whose Children is
		/// null or empty. Example: the ids external_holder_bottom_panel_win_area_back and
		/// external_holder_bottom_panel_win_area_front both match and become two separate entries.
		/// </summary>
		private void InitHolderMatchingPattern(IReadOnlyCollection<AbstractNode> collection)
		{
			foreach (var node in collection)
			{
				var holderContainer = node as ContainerNode;
				if (holderContainer != null && 
				    holderContainer.Id != null && 
				    holderContainer.Id.Contains(ExternalHolderIdPattern))
				{
					Holders[holderContainer.Id.ToString()] = holderContainer;
				}

				if (node.Children?.Count > 0)
				{
					InitHolderMatchingPattern(node.Children);
				}
			}
		}

		/// <summary>
		/// Empties every registered holder but keeps the holders themselves in the dictionary;
		/// disposed holders and holders that are already empty are skipped.
		/// </summary>
		public void CleanHolders()
		{
			foreach (var holder in Holders.Values)
			{
				if (!holder.IsDisposed && holder.Children.Count > 0)
					holder.RemoveAllChildren();
			}
		}
		
		/// <summary>
		/// Writes only the landscape win label, unlike the bet and win value setters below, which
		/// write both orientations.
		/// </summary>
		public void SetWelcomeTextIntoTotalWin(string welcomeText)
		{
			_winLabelWinLabelTxt.ChangeText(welcomeText);
		}
		
		public void SetTextIntoTotalBetLabel(string totalBetText)
		{
			_totalBetLabelTxt.ChangeText(totalBetText);
		}
		
		/// <summary>
		/// The multiplier block shares the bet plus and minus buttons with IBetChangerButtonsBlock,
		/// so enabling or disabling either block affects the other; Show does nothing.
		/// </summary>
		void IMultiplierChangerButtonsBlock.Show()
		{
		}

		/// <summary>
		/// Clears Disabled first and then sends the up visual event; Disable sets the flag and then
		/// sends dis.
		/// </summary>
		void IMultiplierChangerButtonsBlock.Enable()
		{
			_betMinusBtn.Disabled = false;
			_betPlusBtn.Disabled = false;
			BetMinusBtn_Up();
			BetPlusBtn_Up();
		}

		void IMultiplierChangerButtonsBlock.Disable()
		{
			_betMinusBtn.Disabled = true;
			_betPlusBtn.Disabled = true;
			BetMinusBtn_Dis();
			BetPlusBtn_Dis();
		}

		/// <summary>
		/// Runs on every tap and long tap the shared filter recognises, whichever button produced
		/// it.
		/// </summary>
		private void HideTournamentMenu()
		{
			_eventAggregator.ClickBottomPanelButton.Raise();
		}

		/// <summary>
		/// The getter reads only _spinBtn, while the setter writes the same value to the spin
		/// widget and to both of its orientation buttons.
		/// </summary>
		public override bool SpinStopButtonTouchable
		{
			get
			{
				return !_spinBtn.Disabled;
			}
			set
			{
				_spinBtn.Disabled = _landscape.Disabled = _portrait.Disabled = !value;
			}
		}

		/// <summary>
		/// These getters follow the current orientation; ChangeOrientation changes what they
		/// return.
		/// </summary>
		public BitmapTextNode TotalWinText => _currentBottomPanelContext.WinValueWinValueTxt;

		public override BitmapTextNode TotalBetText => _currentBottomPanelContext.TotalBetValueTxt;

		public ControlNode IndicatorScene => _freeSpins;

		public BitmapTextNode WinLabel => _currentBottomPanelContext.WinLabelWinLabelTxt;
		/// <summary>
		/// Writes both orientations, so the text stays correct after an orientation switch.
		/// </summary>
		public override void ChangeTotalBetText(string text)
		{
			_bottomPanelContextPortrait.TotalBetValueTxt.ChangeText(text);
			_bottomPanelContextLandscape.TotalBetValueTxt.ChangeText(text);
		}

		/// <summary>
		/// Posts win to the label and the value of both orientations.
		/// </summary>
		public void TotalWinValue()
		{
			_bottomPanelContextPortrait.WinValue.PostStateMachineEvent("win");
			_bottomPanelContextPortrait.WinLabel.PostStateMachineEvent("win");
			_bottomPanelContextLandscape.WinValue.PostStateMachineEvent("win");
			_bottomPanelContextLandscape.WinLabel.PostStateMachineEvent("win");
		}

		public override void ChangeTotalWinText(string text)
		{
			_bottomPanelContextPortrait.WinValueWinValueTxt.ChangeText(text);
			_bottomPanelContextLandscape.WinValueWinValueTxt.ChangeText(text);
		}

		/// <summary>
		/// A programmatic press: it does nothing while the spin widget is disabled and otherwise
		/// acts like a tap.
		/// </summary>
		public override void Click()
		{
			if (_spinBtn.Disabled)
			{
				return;
			}

			SpinClickProvider();
		}

		/// <summary>
		/// Any value other than Landscape selects the portrait context.
		/// </summary>
		public void ChangeOrientation(GameOrientation orientation)
		{
			_currentBottomPanelContext = orientation == GameOrientation.Landscape
				? _bottomPanelContextLandscape
				: _bottomPanelContextPortrait;
		}

		/// <summary>
		/// A long press opens the autospin menu only in Spin state with autospin enabled; in Stop,
		/// Skip or AutospinStop it is ignored.
		/// </summary>
		private void SpinLongClickFilter()
		{
			if (SpinButtonState != MachineBottomPanelSpinButtonState.Spin || !_enableAutospin)
			{
				return;
			}

			ShowAutospinPanel();
		}

		/// <summary>
		/// Dispatches a tap on the inherited SpinButtonState. In Spin state it also closes the
		/// autospin menu and removes its outside-touch filter. States not listed here do nothing.
		/// </summary>
		private void SpinClickProvider()
		{
			switch (SpinButtonState)
			{
				case MachineBottomPanelSpinButtonState.Spin:
					DoSpin();
					HidePanel();
					break;
				case MachineBottomPanelSpinButtonState.Stop:
					DoStop();
					break;
				case MachineBottomPanelSpinButtonState.Skip:
					DoSkip();
					break;
				case MachineBottomPanelSpinButtonState.AutospinStop:
					StopAutoSpin();
					break;
			}
		}

		void IMaxBetButton.Enable()
		{
			_maxBetBtn.Disabled = false;
			MaxBetBtn_Up();
		}

		void IMaxBetButton.Disable()
		{
			_maxBetBtn.Disabled = true;
			MaxBetBtn_Dis();
		}

		void IBetChangerButtonsBlock.Show()
		{
		}

		void IBetChangerButtonsBlock.Disable()
		{
			_betMinusBtn.Disabled = true;
			_betPlusBtn.Disabled = true;
			BetMinusBtn_Dis();
			BetPlusBtn_Dis();
		}

		void IBetChangerButtonsBlock.Enable()
		{
			_betMinusBtn.Disabled = false;
			_betPlusBtn.Disabled = false;
			BetMinusBtn_Up();
			BetPlusBtn_Up();
		}

		public WidgetState IncreaseButtonState => _betPlusBtn.WidgetState;

		public WidgetState DecreaseButtonState => _betMinusBtn.WidgetState;

		void IPaytableButton.Enable()
		{
			_payTableBtn.Disabled = false;
			PayTableBtn_Up();
		}

		void IPaytableButton.Disable()
		{
			_payTableBtn.Disabled = true;
			PayTableBtn_Dis();
		}

		/// <summary>
		/// Fills the three tooltip lines from text resources, then shows the tooltip; the second
		/// line is the NCoins format with the value passed through ToCommaSeparatedString.
		/// </summary>
		void IMaxBetTooltip.Show(double value)
		{
			var firstLine = AppResources.Panels_BottomInSlotline_toolTipLine_YouAreAboutToBet;
			var secondLine = string.Format(AppResources.Panels_CustomMaxBetTooltip_line_NCoins, value.ToCommaSeparatedString());
			var thirdLine = AppResources.Panels_BottomInSlotline_toolTipLine_ClickAgainToSpin;

			_line1Txt.TextLineRenderer.Text = firstLine;
			_line2Txt.TextLineRenderer.Text = secondLine;
			_line3Txt.TextLineRenderer.Text = thirdLine;
			ToolTip_ShowElement();
		}

		void IMaxBetTooltip.Hide()
		{
			ToolTip_HideElement();
		}

		/// <summary>
		/// Maps the given values onto the menu buttons, starting at index delta of the reversed
		/// array, where delta is 5 minus the value count. With four values delta is 1 and
		/// _shortPanel becomes true; _fifthBtn at index 0 gets no label, values[0] goes to
		/// _fourthBtn and values[3] to _firstBtn. With five values delta is 0 and values[0] goes to
		/// _fifthBtn. More than five values gives a negative start index, and the array access
		/// throws. Each call adds new touch handlers rather than replacing the existing ones.
		/// </summary>
		void IAutoSpin.Init(AutoSpinValue[] values)
		{
			_enableAutospin = true;
			var delta = _autospinButtons.Length - values.Length;
			_shortPanel = delta == 1;
			for (int i = delta; i < _autospinButtons.Length; i++)
			{
				// value is declared inside the loop, so each handler captures its own
				// AutoSpinValue.
				var value = values[i - delta];
				// Until-bonus values show the resource text instead of a number.
				_autospinsButtonLabels[i].TextLineRenderer.Text =
					value.SpinUntilBonus ? AppResources.Panels_BottomInSlotline_MenuItem_UntilBonus : value.Value.ToString();
				_autospinButtons[i].TouchEvent += (w, e) =>
				{
					// A tap on a menu button starts autospin with that button's value and closes
					// the menu; a long press on it adds nothing.
					_longTapEventFilter.TouchEventFilter(e, delegate
					{
						StartAutospin(value);
						HidePanel();
					});
				};
			}
		}

		/// <summary>
		/// Pause and Resume only change the flag and refresh the spin visual, and the visual
		/// changes only while the state is AutospinStop.
		/// </summary>
		void IAutoSpin.Pause()
		{
			_enableAutospin = false;
			UpdateAutoSpinButton();
		}

		void IAutoSpin.Resume()
		{
			_enableAutospin = true;
			UpdateAutoSpinButton();
		}

		/// <summary>
		/// Writes the same count to both the enabled and the disabled counter texts, so either
		/// visual shows it.
		/// </summary>
		void IAutoSpin.SetSpinCount(int value)
		{
			_stopNumberTxt.TextLineRenderer.Text = value.ToString();
			_stopNumberTxtDisabled.TextLineRenderer.Text = value.ToString();
		}

		/// <summary>
		/// Exactly four values select the small layout and any other count selects the big one; the
		/// outside-touch filter is installed afterwards.
		/// </summary>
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

			AddTouchHook();
		}

		/// <summary>
		/// The state is set before UpdateAutoSpinButton runs, because that method returns early
		/// unless the state is AutospinStop.
		/// </summary>
		void IAutoSpin.Enable()
		{
			SpinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
			SpinStopButtonTouchable = true;
			UpdateAutoSpinButton();
		}

		void IAutoSpin.Disable()
		{
			SpinButtonState = MachineBottomPanelSpinButtonState.AutospinStop;
			SpinStopButtonTouchable = false;
			UpdateAutoSpinButton();
		}

		/// <summary>
		/// Example: during a counted autospin with autospin enabled and the button touchable,
		/// _showCounter is true and up5 is sent; after Pause, up6 is sent instead.
		/// </summary>
		private void UpdateAutoSpinButton()
		{
			if (SpinButtonState != MachineBottomPanelSpinButtonState.AutospinStop)
			{
				return;
			}

			if (SpinStopButtonTouchable)
			{
				UpdateSpinUp();
			}
			else
			{
				UpdateSpinDis();
			}
		}

		private void UpdateSpinUp()
		{
			if (_enableAutospin && _showCounter)
			{
				SpinBtn_Up5();
			}
			else
			{
				SpinBtn_Up6();
			}
		}

		private void UpdateSpinDis()
		{
			if (_enableAutospin && _showCounter)
			{
				SpinBtn_Dis5();
			}
			else
			{
				SpinBtn_Dis6();
			}
		}

		/// <summary>
		/// Clears the shared long tap flag and sends a cancel touch to the spin widget. Disabled is
		/// cleared only around the send and then restored, so the button's enabled state after the
		/// call matches the state before it.
		/// </summary>
		void IAutoSpin.ReleaseSpinButton()
		{
			_longTapEventFilter.IsLongTap = false;
			var worksBackDisabled = _spinBtn.Disabled;
			_spinBtn.Disabled = false;
			_spinBtn.SendEvent(new CancelTouchEvent(new Touch(TouchDeviceType.Mouse, true, 0, Point.Zero, 0)));
			_spinBtn.Disabled = worksBackDisabled;
		}

		/// <summary>
		/// Closes the menu and removes the outside-touch filter; it also handles touches outside
		/// the allowed areas.
		/// </summary>
		private void HidePanel()
		{
			Panel_HideElement();
			RemoveTouchHook();
		}

		private void ShowAutospinPanel()
		{
			InvokePanel();
		}

		/// <summary>
		/// The filter is built only once, allows touches on the spin widget and the menu, and is
		/// exclusive; the Contains check stops repeated Show calls from adding it twice.
		/// </summary>
		private void AddTouchHook()
		{
			if (_touchFilter == null)
			{
				_touchFilter = _rectangularTouchFilterFactory(RectangularTouchFilter.Mode.Original,
					"MachineBotomPanel", ExclusivityState.Exclusive, _spinBtn, _panel);
				_touchFilter.TouchOutsideAllowedAreas += HidePanel;
			}

			if (!_navigator.Root.EventFilters.Contains(_touchFilter))
			{
				_navigator.Root.EventFilters.Add(_touchFilter);
			}
		}

		/// <summary>
		/// HidePanel calls this on every tap in Spin state, whether or not the menu was ever
		/// opened.
		/// </summary>
		private void RemoveTouchHook()
		{
			_navigator.Root.EventFilters.Remove(_touchFilter);
		}

		/// <summary>
		/// The counter flag is set before AutoSpin is raised, so any refresh triggered by that
		/// event sees the new value.
		/// </summary>
		private void StartAutospin(AutoSpinValue value)
		{
			_showCounter = !value.SpinUntilBonus;
			AutoSpin(value);
		}

		/// <summary>
		/// Adds external content to the block container, hides the paytable button and shows the
		/// block; in this class only Dispose removes that content.
		/// </summary>
		public void PlaceContent(UIControlV3 content)
		{
			_container.AddChild(content);
			ActivateContentContainer();
		}

		private void ActivateContentContainer()
		{
			_payTableBtn.Hidden = true;
			BottomPanelBlock_Show();
		}

		/// <summary>
		/// The children are disposed immediately, not just detached.
		/// </summary>
		private void RemoveExternalContent()
		{
			if (_container.Children.Count > 0)
			{
				_container.RemoveAllChildren(ComponentRemoveMode.DisposeImmediately);
			}
		}

		/// <summary>
		/// With autospin enabled the spin button uses the plain up and dis visuals; otherwise it
		/// uses the variant 4 ones.
		/// </summary>
		protected override void OnSpinEnable()
		{
			if (_enableAutospin)
			{
				SpinBtn_Up();
			}
			else
			{
				SpinBtn_Up4();
			}
		}

		protected override void OnSpinDisable()
		{
			if (_enableAutospin)
			{
				SpinBtn_Dis();
			}
			else
			{
				SpinBtn_Dis4();
			}
		}

		/// <summary>
		/// Stop and skip use variants 2 and 3 whatever the autospin flag is.
		/// </summary>
		protected override void OnStopEnable()
		{
			SpinBtn_Up2();
		}

		protected override void OnStopDisable()
		{
			SpinBtn_Dis2();
		}

		protected override void OnSkipEnable()
		{
			SpinBtn_Up3();
		}

		protected override void OnSkipDisable()
		{
			SpinBtn_Dis3();
		}

		/// <summary>
		/// The portrait and landscape contexts fill the same roles from different nodes, so code
		/// that goes through _currentBottomPanelContext does not need to know the orientation.
		/// </summary>
		private void CreateBottomPanelPortraitContext()
		{
			_bottomPanelContextPortrait = new BottomPanelContext
			{
				WinLabel = _winLabelPortrait,
				WinValue = _winValuePortrait,
				WinLabelWinLabelTxt = _winLabelPortraitWinLabelTxt,
				WinValueWinValueTxt = _winValuePortraitWinValueTxt,
				TotalBetValueTxt = _totalBetPortraitValueTxt,
			};
		}

		private void CreateBottomPanelLandscapeContext()
		{
			_bottomPanelContextLandscape = new BottomPanelContext
			{
				WinLabel = _winLabel,
				WinValue = _winValue,
				WinLabelWinLabelTxt = _winLabelWinLabelTxt,
				WinValueWinValueTxt = _winValueWinValueTxt,
				TotalBetValueTxt = _totalBetValueTxt,
			};
		}

		/// <summary>
		/// External content is disposed only on an explicit dispose, and before the base class
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveExternalContent();
			}
			
			base.Dispose(disposing);
		}


		/// <summary>
		/// Each wrapper below sends one fixed string, naming an event in that node's scene state
		/// machine, to one node's state machine.
		/// </summary>
		public void FreeSpins_Default()
		{
			_freeSpins.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void FreeSpins_ShowElement()
		{
			_freeSpins.StateMachine.SendEvent(new ParamEvent<string>("ShowElement"));
		}

		public void FreeSpins_HideElement()
		{
			_freeSpins.StateMachine.SendEvent(new ParamEvent<string>("HideElement"));
		}

		public void Panel_HideElement()
		{
			_panel.StateMachine.SendEvent(new ParamEvent<string>("HideElement"));
		}

		public void Panel_ShowBigPanel()
		{
			_panel.StateMachine.SendEvent(new ParamEvent<string>("ShowBigPanel"));
		}

		public void Panel_ShowSmallPanel()
		{
			_panel.StateMachine.SendEvent(new ParamEvent<string>("ShowSmallPanel"));
		}

		/// <summary>
		/// Hover and up events for the autospin menu buttons; the first to fifth buttons all follow
		/// this pattern.
		/// </summary>
		public void FirstBtn_NoSoundHover()
		{
			_firstBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void FirstBtn_YesSoundHover()
		{
			_firstBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void FirstBtn_Up()
		{
			_firstBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void SecondBtn_NoSoundHover()
		{
			_secondBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void SecondBtn_YesSoundHover()
		{
			_secondBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void SecondBtn_Up()
		{
			_secondBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void ThirdBtn_NoSoundHover()
		{
			_thirdBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void ThirdBtn_YesSoundHover()
		{
			_thirdBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void ThirdBtn_Up()
		{
			_thirdBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void FourthBtn_NoSoundHover()
		{
			_fourthBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void FourthBtn_YesSoundHover()
		{
			_fourthBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void FourthBtn_Up()
		{
			_fourthBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void FifthBtn_NoSoundHover()
		{
			_fifthBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void FifthBtn_YesSoundHover()
		{
			_fifthBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void FifthBtn_Up()
		{
			_fifthBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		/// <summary>
		/// Spin widget variants as the callers above use them: plain for spin with autospin, 2 for
		/// stop, 3 for skip, 4 for spin without autospin, and 5 and 6 for autospin stop with and
		/// without the counter.
		/// </summary>
		public void SpinBtn_Up()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void SpinBtn_Dis()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void SpinBtn_Up2()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up2"));
		}

		public void SpinBtn_Dis2()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis2"));
		}

		public void SpinBtn_Up3()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up3"));
		}

		public void SpinBtn_Dis3()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis3"));
		}

		public void SpinBtn_Up4()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up4"));
		}

		public void SpinBtn_Dis4()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis4"));
		}

		public void SpinBtn_Up5()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up5"));
		}

		public void SpinBtn_Dis5()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis5"));
		}

		public void SpinBtn_Up6()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("up6"));
		}

		public void SpinBtn_Dis6()
		{
			_spinBtn.StateMachine.SendEvent(new ParamEvent<string>("dis6"));
		}

		/// <summary>
		/// These wrappers drive the landscape face of the spin widget directly, with the same event
		/// names the spin widget uses; the Portrait wrappers below do the same for the other face.
		/// </summary>
		public void Landscape_NoSoundHover()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void Landscape_YesSoundHover()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void Landscape_Up()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void Landscape_Dis()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void Landscape_Up2()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up2"));
		}

		public void Landscape_Dis2()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis2"));
		}

		public void Landscape_Up3()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up3"));
		}

		public void Landscape_Dis3()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis3"));
		}

		public void Landscape_Up4()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up4"));
		}

		public void Landscape_Dis4()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis4"));
		}

		public void Landscape_Up5()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up5"));
		}

		public void Landscape_Dis5()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis5"));
		}

		public void Landscape_Up6()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("up6"));
		}

		public void Landscape_Dis6()
		{
			_landscape.StateMachine.SendEvent(new ParamEvent<string>("dis6"));
		}

		public void Portrait_NoSoundHover()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
		}

		public void Portrait_YesSoundHover()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
		}

		public void Portrait_Up()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void Portrait_Dis()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void Portrait_Up2()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up2"));
		}

		public void Portrait_Dis2()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis2"));
		}

		public void Portrait_Up3()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up3"));
		}

		public void Portrait_Dis3()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis3"));
		}

		public void Portrait_Up4()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up4"));
		}

		public void Portrait_Dis4()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis4"));
		}

		public void Portrait_Up5()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up5"));
		}

		public void Portrait_Dis5()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis5"));
		}

		public void Portrait_Up6()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("up6"));
		}

		public void Portrait_Dis6()
		{
			_portrait.StateMachine.SendEvent(new ParamEvent<string>("dis6"));
		}

		/// <summary>
		/// The Enable and Disable interface members use these up and dis wrappers to keep the
		/// visuals in step with the Disabled flag.
		/// </summary>
		public void PayTableBtn_Up()
		{
			_payTableBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void PayTableBtn_Dis()
		{
			_payTableBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void MaxBetBtn_Up()
		{
			_maxBetBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void MaxBetBtn_Dis()
		{
			_maxBetBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void BetMinusBtn_Up()
		{
			_betMinusBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void BetMinusBtn_Dis()
		{
			_betMinusBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		public void BetPlusBtn_Up()
		{
			_betPlusBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

		public void BetPlusBtn_Dis()
		{
			_betPlusBtn.StateMachine.SendEvent(new ParamEvent<string>("dis"));
		}

		/// <summary>
		/// These address only the landscape win nodes; the Portrait versions follow further down.
		/// </summary>
		public void WinLabel_Custom()
		{
			_winLabel.StateMachine.SendEvent(new ParamEvent<string>("custom"));
		}

		public void WinLabel_Win()
		{
			_winLabel.StateMachine.SendEvent(new ParamEvent<string>("win"));
		}

		public void WinValue_Custom()
		{
			_winValue.StateMachine.SendEvent(new ParamEvent<string>("custom"));
		}

		public void WinValue_Win()
		{
			_winValue.StateMachine.SendEvent(new ParamEvent<string>("win"));
		}

		public void BottomPanelBlock_Hide()
		{
			_bottomPanelBlock.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}

		public void BottomPanelBlock_Show()
		{
			_bottomPanelBlock.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}

		public void ToolTip_HideElement()
		{
			_toolTip.StateMachine.SendEvent(new ParamEvent<string>("HideElement"));
		}

		public void ToolTip_ShowElement()
		{
			_toolTip.StateMachine.SendEvent(new ParamEvent<string>("ShowElement"));
		}

		public void ToolTip_slotoBattl_Default()
		{
			_toolTip_slotoBattl.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}

		public void ToolTip_slotoBattl_Show()
		{
			_toolTip_slotoBattl.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}

		public void ToolTip_slotoBattl_Hide()
		{
			_toolTip_slotoBattl.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}

		public void WinLabelPortrait_Custom()
		{
			_winLabelPortrait.StateMachine.SendEvent(new ParamEvent<string>("custom"));
		}

		public void WinLabelPortrait_Win()
		{
			_winLabelPortrait.StateMachine.SendEvent(new ParamEvent<string>("win"));
		}

		public void WinValuePortrait_Custom()
		{
			_winValuePortrait.StateMachine.SendEvent(new ParamEvent<string>("custom"));
		}

		public void WinValuePortrait_Win()
		{
			_winValuePortrait.StateMachine.SendEvent(new ParamEvent<string>("win"));
		}

    /// <summary>
    /// Looks up each named node. Order matters: nested lookups search inside parents found earlier,
    /// such as Panel inside clipNode and landscape and portrait inside SpinBtn, so a parent's line
    /// must come before its children's lines. The ids WinLabelTxt, WinValueTxt and BtnName exist
    /// under several parents, and scoping each lookup to its parent picks the right node.
    /// </summary>
    protected override void InitializeComponents()
    {
      _freeSpins = _sceneObject.FindById<ControlNode>("FreeSpins");
      _clipNode = _sceneObject.FindById<RasterizerNode>("clipNode");
      _spinBtn = _sceneObject.FindById<WidgetNode>("SpinBtn");
      _payTableBtn = _sceneObject.FindById<ButtonNode>("PayTableBtn");
      _maxBetBtn = _sceneObject.FindById<ButtonNode>("MaxBetBtn");
      _betMinusBtn = _sceneObject.FindById<ButtonNode>("BetMinusBtn");
      _betPlusBtn = _sceneObject.FindById<ButtonNode>("BetPlusBtn");
      _external_holder_bottom_panel_win_area_back = _sceneObject.FindById<ContainerNode>("external_holder_bottom_panel_win_area_back");
      _totalBetLabelTxt = _sceneObject.FindById<BitmapTextNode>("TotalBetLabelTxt");
      _winLabel = _sceneObject.FindById<ControlNode>("WinLabel");
      _winValue = _sceneObject.FindById<ControlNode>("WinValue");
      _totalBetValueTxt = _sceneObject.FindById<BitmapTextNode>("TotalBetValueTxt");
      _external_holder_bottom_panel_win_area_front = _sceneObject.FindById<ContainerNode>("external_holder_bottom_panel_win_area_front");
      _bottomPanelBlock = _sceneObject.FindById<ControlNode>("bottomPanelBlock");
      _toolTip = _sceneObject.FindById<ControlNode>("ToolTip");
      _toolTip_slotoBattl = _sceneObject.FindById<ControlNode>("ToolTip_slotoBattl");
      _higher_max_bet_single = _sceneObject.FindById<ContainerNode>("higher_max_bet_single");
      _higher_max_bet_double = _sceneObject.FindById<ContainerNode>("higher_max_bet_double");
      _winLabelPortrait = _sceneObject.FindById<ControlNode>("WinLabelPortrait");
      _winValuePortrait = _sceneObject.FindById<ControlNode>("WinValuePortrait");
      _totalBetPortraitValueTxt = _sceneObject.FindById<BitmapTextNode>("TotalBetPortraitValueTxt");
      _panel = _clipNode.FindById<WidgetNode>("Panel");
      _landscape = _spinBtn.FindById<ButtonNode>("landscape");
      _portrait = _spinBtn.FindById<ButtonNode>("portrait");
      _container = _bottomPanelBlock.FindById<ContainerNode>("container");
      _line1Txt = _toolTip.FindById<BitmapTextNode>("Line1Txt");
      _line2Txt = _toolTip.FindById<BitmapTextNode>("Line2Txt");
      _line3Txt = _toolTip.FindById<BitmapTextNode>("Line3Txt");
      // FindAllById returns every matching node, so these fields are collections.
      _freeSpinsFreeSpinTouchObject = _freeSpins.FindAllById<WidgetNode>("FreeSpinTouchObject");
      _freeSpinsFreeSpinsTxt = _freeSpins.FindAllById<BitmapTextNode>("FreeSpinsTxt");
      _winLabelWinLabelTxt = _winLabel.FindById<BitmapTextNode>("WinLabelTxt");
      _winLabelPortraitWinLabelTxt = _winLabelPortrait.FindById<BitmapTextNode>("WinLabelTxt");
      _winLabelWinLabelTxtDefault = _winLabel.FindById<BitmapTextNode>("WinLabelTxtDefault");
      _winLabelPortraitWinLabelTxtDefault = _winLabelPortrait.FindById<BitmapTextNode>("WinLabelTxtDefault");
      _winValueWinValueTxtDefault = _winValue.FindById<BitmapTextNode>("WinValueTxtDefault");
      _winValuePortraitWinValueTxtDefault = _winValuePortrait.FindById<BitmapTextNode>("WinValueTxtDefault");
      _winValueWinValueTxt = _winValue.FindById<BitmapTextNode>("WinValueTxt");
      _winValuePortraitWinValueTxt = _winValuePortrait.FindById<BitmapTextNode>("WinValueTxt");
      _firstBtn = _panel.FindById<ButtonNode>("FirstBtn");
      _secondBtn = _panel.FindById<ButtonNode>("SecondBtn");
      _thirdBtn = _panel.FindById<ButtonNode>("ThirdBtn");
      _fourthBtn = _panel.FindById<ButtonNode>("FourthBtn");
      _fifthBtn = _panel.FindById<ButtonNode>("FifthBtn");
      // The counter texts are looked up only under the landscape face.
      _stopNumberTxt = _landscape.FindById<BitmapTextNode>("StopNumberTxt");
      _stopNumberTxtDisabled = _landscape.FindById<BitmapTextNode>("StopNumberTxtDisabled");
      _firstBtnBtnName = _firstBtn.FindById<BitmapTextNode>("BtnName");
      _secondBtnBtnName = _secondBtn.FindById<BitmapTextNode>("BtnName");
      _thirdBtnBtnName = _thirdBtn.FindById<BitmapTextNode>("BtnName");
      _fourthBtnBtnName = _fourthBtn.FindById<BitmapTextNode>("BtnName");
      _fifthBtnBtnName = _fifthBtn.FindById<BitmapTextNode>("BtnName");
      // Base initialisation runs after all the fields are assigned.
      base.InitializeComponents();
    }

	}
}
