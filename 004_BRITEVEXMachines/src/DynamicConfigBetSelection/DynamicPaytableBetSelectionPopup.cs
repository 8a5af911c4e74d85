/*
 * Shows a bet-choice popup in which each bet button displays paytable values scaled to its own
 * bet. The owner calls SetSettings and SetPopupContext, then StartAnimation with the bet list and
 * a table of per-icon ratios. GetStartAnimation fills in the texts for the last button, waits for
 * the game state, and then calls OnStartActionDone. OnStartActionDone enables the buttons and
 * loops GetButtonsAnimation, which highlights one button at a time. UpdateText either empties
 * every icon_{icon}_{count} text or fills the ones under a single button with ratio times bet.
 * GetOnBetClickAnimation builds the sequence played for a chosen bet.
 */
using Linq.Extras;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Utils;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection.Contract;
using BRITEVEX.Machines.UI;
using SM.TextValueFormatter.Implementation.Container;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
	[MachinesSceneResource]
	public class DynamicPaytableBetSelectionPopup : DefaultBetSelectionPopup
	{
		private ControlNode[] _frames;
		private ControlNode _renderTartget;
		private RenderTargetNode _renderTartgetIntro;
		private ControlNode _progressionSound;
		/// <summary>
		/// Formats the scaled paytable values written into the icon texts.
		/// </summary>
		private readonly DoubleRangeFormatContainer _rangeFormatContainer;

		protected BetSelectionSettings Settings;
		/// <summary>
		/// Keyed by icon index, counting up from 0, with one ratio per win count. UpdateText reads
		/// keys 0 to Count-1 through the indexer, so a gap in the keys throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int, double[]> _payTable;
		protected IBetSelectionPopupStateContext PopupStateContext;
		protected ControlNode _controlNode;

		public DynamicPaytableBetSelectionPopup(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager): base(rootSceneObject, contentManager)
		{
			_rangeFormatContainer = new DoubleRangeFormatContainer();
		}

		protected override void InitializeComponents()
		{
			_controlNode = _sceneObject.FindByControl();
			_renderTartget = _sceneObject.BfSearch<ControlNode>("up_render");
			// Frames, Buttons and Txts are paired by index in every animation, so frame i belongs
			// to button i.
			_frames = _sceneObject.GetAllChildByPattern<ControlNode>("frame{0}").ToArrayOrSelf();
			_progressionSound = _sceneObject.BfSearch<ControlNode>("progression");
			_renderTartgetIntro= _sceneObject.BfSearch<RenderTargetNode>("upRender");

			Buttons = _sceneObject.GetAllChildByPattern<ButtonNode>("btn_pack{0}").ToArrayOrSelf();
			Txts = _sceneObject.GetAllChildByPattern<BitmapTextNode>("txt_bet_{0}").ToArrayOrSelf();
			PickSound = _sceneObject.BfSearch<ControlNode>("sound_pick");

			// The buttons stay untouchable until OnStartActionDone subscribes them and enables
			// them.
			Buttons.SetButtonsTouchability(false);
		}

		public DynamicPaytableBetSelectionPopup SetSettings(BetSelectionSettings settings)
		{
			Settings = settings;
			return this;
		}

		public DynamicPaytableBetSelectionPopup SetPopupContext(IBetSelectionPopupStateContext popupStateContext)
		{
			PopupStateContext = popupStateContext;
			return this;
		}

		/// <summary>
		/// Every animation here reads state names from PopupStateContext, so that context must
		/// already be set. The pay table is stored before the base StartAnimation runs, because
		/// UpdateText dereferences it.
		/// </summary>
		public DynamicPaytableBetSelectionPopup StartAnimation(IReadOnlyList<KeyValuePair<double, bool>> data, Dictionary<int, double[]> payTable)
		{
			if (PopupStateContext == null)
			{
				throw new System.InvalidOperationException($"{nameof(PopupStateContext)} can't be null. Please set it via {nameof(SetPopupContext)}.");
			}
			_payTable = payTable;
			StartAnimation(data);
			return this;
		}

		protected override void Dispose(bool disposing)
		{
			ActionActivator.Stop();
			Buttons.SetButtonsTouchability(false);
			Buttons.UnsubscribeAllButtonOnClick(OnTouchEvent);
			base.Dispose(disposing);
			// Stopping the actions and unhooking the buttons happen on both paths. Only the
			// managed path unloads the content.
			if(disposing) ContentManager.UnLoad();
		}
	
		protected override string GetFormattedText(double minTotalBet)
		{
			return string.Format(CommonConstants.BetChooseTextPattern, minTotalBet.ToCommaSeparatedString());
		}

		private AbstractIntervalAction GetButtonsAnimation()
		{
			var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
			// Builds one step per button, starting from the last button and ending with the first.
			for (var i = Buttons.Length -1; i > -1; --i)
			{
				// A C# for-loop variable is shared by all the lambdas created in the loop. Without
				// this copy, every step would read -1 once the loop ends, and the lookup in
				// _frames and Buttons would fail.
				var iCopy = i;
				actionBuilder.Add(new SeriesAction
				(
					new ParallelInterval
					(
						new FuncIntervalAction(() => UpdateText(), updateOnStart: true), 
						new ChangeStateAction(PopupStateContext.ShowState, () => _controlNode.StateMachine),
						new ChangeStateAction("anim", () => _frames[iCopy].StateMachine),
						new ChangeStateAction("anim", () => Buttons[iCopy].StateMachine),
						new FuncIntervalAction(() => UpdateText(iCopy), updateOnStart: true)
					),			
					new DelayAction(Settings.ButtonAnimationDelay),
					new ParallelInterval
					(
						new ChangeStateAction(PopupStateContext.StaticState, () => _controlNode.StateMachine),
						new ChangeStateAction("default", () => _frames[iCopy].StateMachine),
						new ChangeStateAction("up", () => Buttons[iCopy].StateMachine)
					)
				));
			}
			// RepeatInterval replays the whole highlight cycle. It keeps running until Dispose
			// calls ActionActivator.Stop.
			return new RepeatInterval(actionBuilder.Build());
		}

		/// <summary>
		/// With the default -1, every icon text is cleared. Any other index fills only the texts
		/// inside that button, for example index 2 fills the texts inside Buttons[2].
		/// </summary>
		protected void UpdateText(int index = -1)
		{
			for (var icon = 0; icon < _payTable.Count; icon++)
			{
				for (var count = 0; count < _payTable[icon].Length; count++)
				{
					if (index == -1)
					{
						ClearAllIconsText(icon, count);
					}
					else
					{
						ChangeActiveRangeIconsText(index, icon, count);
					}
				}
			}
		}

		private void ClearAllIconsText(int icon, int count)
		{
			// Clearing searches the whole scene, so every copy of an icon text is emptied. Filling
			// searches only inside one button.
			var items = 	_sceneObject.FindAllById<AbstractNode>($"icon_{icon}_{count}");
			if (items != null && items.Count > 0)
			{
				items.ChangeText(string.Empty);	
			}
		}

		private void ChangeActiveRangeIconsText(int index, int icon, int count)
		{
			var item = GetItemsThatHaveDynamicText()[index].BfSearch($"icon_{icon}_{count}");
			if (item != null)
			{
				var text = GetCalculatedTextValue(index, icon, count);
				item.ChangeText(text);
				item.Visible = true;
			}
		}

		protected virtual ContainerNode[] GetItemsThatHaveDynamicText()
		{
			return Buttons;
		}

		private string GetCalculatedTextValue(int index, int icon, int count)
		{
			// Example: a ratio of 5 (prize 500 at a minimum total bet of 100) times a bet of 2000
			// gives 10000 before formatting.
			return _rangeFormatContainer.Format(_payTable[icon][count] * Data[index].Key);
		}

		protected override void OnStartActionDone()
		{
			// Detaches from the current action's Done event before OnStartShowPayTable replaces
			// that action.
			ActionActivator.Action.Done -= OnStartActionDone;
			Buttons.SubscribeAllButtonsOnClick(OnTouchEvent);
			Buttons.SetButtonsTouchability(true);
			OnStartShowPayTable();
		}

		private void OnStartShowPayTable()
		{
			ActionActivator.Action = GetButtonsAnimation();
			ActionActivator.Start();
		}

		protected override void GetSelectedIndex(ContainerNode sceneObject)
		{
			base.GetSelectedIndex(sceneObject);
			if (!Data[SelectedIndex].Value)
			{
				// Example: with flags [true, true, false], picking index 2 moves the selection to
				// index 1, the last enabled bet.
				SelectedIndex = Data.LastIndexOf(x => x.Value);
			}
		}

		protected override void UpdateView(IReadOnlyList<KeyValuePair<double, bool>> data)
		{
			Data = data;
			// Txts and Buttons need at least Data.Count entries. Buttons beyond Data.Count are
			// left unchanged.
			for (var i = 0; i < Data.Count; i++)
			{
				Txts[i].ChangeText(GetFormattedText(Data[i].Key));
				Buttons[i].Disabled = false;
			}
		}

		protected override AbstractIntervalAction GetStartAnimation()
		{
			// Clears all texts, then fills the last button's texts to match the first step of the
			// highlight loop. It then waits for the game state before enabling input and switching
			// to the show state.
			return new SeriesAction
			(
				new FuncIntervalAction(() => UpdateText(), updateOnStart: true),
			 	new FuncIntervalAction(() => UpdateText(Buttons.Length - 1), updateOnStart: true),
				new WaitStateAction(PopupStateContext.GameState, new StateMachineSource(() => _controlNode.StateMachine)),
				new FuncIntervalAction(OnStartActionDone, updateOnStart: true),
				new ChangeStateAction(PopupStateContext.ShowState, () => _controlNode.StateMachine)
				
			);
		}

		protected override AbstractIntervalAction GetOnBetClickAnimation(int selectionNumber)
		{
			// Every frame is reset in parallel with the selected item's animation and sounds.
			// After that, the selected frame and the render target return to default, and the
			// sequence waits for the hide state.
			var framesAction = ParallelActionBuilder.CreateActionBuilder();
			
			for (var i = 0; i < _frames.Length; i++)
			{
				framesAction.Add(GetItemClickAnimation(i, selectionNumber));
			}
			
			return new SeriesAction(
				new ParallelInterval
				(
					framesAction.Build(), 
					new FuncIntervalAction(() => UpdateText(), updateOnStart: true),
					new ChangeStateAction(PopupStateContext.ShowState, () => _controlNode.StateMachine),

					new ChangeStateAction("anim", () => _frames[selectionNumber].StateMachine),

					new ChangeStateAction("play", () => PickSound.StateMachine),
					new ChangeStateAction("play", () => _progressionSound.StateMachine),

					new WaitStateAction("show", new StateMachineSource(() => _renderTartget.StateMachine)),

					new ChangeStateAction("anim", () => Buttons[selectionNumber].StateMachine),
					new FuncIntervalAction(() => UpdateText(selectionNumber), updateOnStart: true)
				),
				new ChangeStateAction("default", () => _frames[selectionNumber].StateMachine),
				new ChangeStateAction("default", () => _renderTartget.StateMachine),
				new WaitStateAction(PopupStateContext.HideState, new StateMachineSource(() => _controlNode.StateMachine))
			);
		}

		/// <summary>
		/// Reads both state machines once, when the action is built, unlike the lambdas elsewhere
		/// that read them at run time. Override this to change how each item is reset on a click.
		/// </summary>
		protected virtual AbstractIntervalAction GetItemClickAnimation(int index, int selectionNumber)
		{
			var framesStateMachine = _frames[index].StateMachine;
			var buttonsStateMachine = Buttons[index].StateMachine;
			return new ParallelInterval
			(
				new ChangeStateAction("default", () => framesStateMachine),
				new ChangeStateAction("up", () => buttonsStateMachine)
			);
		}
	}
}
