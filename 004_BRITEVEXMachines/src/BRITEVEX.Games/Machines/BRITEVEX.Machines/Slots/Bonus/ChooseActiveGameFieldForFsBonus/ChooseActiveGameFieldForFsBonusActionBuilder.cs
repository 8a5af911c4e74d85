/*
 * Builds the animations for a pick bonus in which the player chooses a field that grants free
 * spins. Each phase has its own animation: start, restore, item click, server response and finish.
 * Every Build method casts the generic view and DTO to this bonus's types. Each then returns an
 * interval action made of parallel and series steps that wait on or change named states of scene
 * state machines. Restore and response both replay picked items through GetWinItemsAnimation, and
 * response also runs GetLostItems in parallel for dimmed items. A click switches off touch on
 * every item, and only a second-click win switches it back on.
 */
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.AnimationActions;
using BRITEVEX.GameNRE.Model.Data;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;
using BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.AnimationActions.StateMachine;

namespace BRITEVEX.Machines.Slots.Bonus.ChooseActiveGameFieldForFsBonus
{
	public class ChooseActiveGameFieldForFsBonusActionBuilder : BonusActionBuilderBase
	{
		/// <summary>
		/// The free-spin text is set before the returned action runs. Two branches then run in
		/// parallel. In the first, the timer sound's "play" state is awaited before the background
		/// sound switches to "play". In the second, the scene control's "show" state is awaited
		/// before it settles into "static".
		/// </summary>
		public override AbstractIntervalAction BuildStartAnimation(BonusViewBase bonusView, BonusDtoBase bonusGameDto)
		{
			var view = (ChooseActiveGameFieldForFsBonusView) bonusView;
			var chooseGameFieldBonus = (ChooseActiveGameFieldForFsBonusDto) bonusGameDto;
			view.TextFreeSpins.ChangeText(chooseGameFieldBonus.FreeSpins);

			return new ParallelInterval(
				new SeriesAction(
					new WaitStateAction("play", new StateMachineSource(()=> view.TimerBackgroundSound.StateMachine)),
					new ChangeStateAction("play", () => view.BackgroundSound.StateMachine)
				),
				new SeriesAction(
					new WaitStateAction("show", new StateMachineSource(()=> SceneObjectNode.AsNode(bonusView.Scene).FindByControl().StateMachine)),
					new ChangeStateAction("static", () => SceneObjectNode.AsNode(bonusView.Scene).FindByControl().StateMachine)
				)
			);
		}

		/// <summary>
		/// Restore skips "show" and puts the scene straight into "static", then starts the
		/// background sound. After RestoringTimeout it replays the wins for RestoredItems. The data
		/// builder never leaves RestoredItems null here, so GetWinItemsAnimation can read its
		/// Length.
		/// </summary>
		public override AbstractIntervalAction BuildRestoreAnimation(BonusViewBase bonusView, BonusDtoBase bonusGameDto)
		{
			var view = (ChooseActiveGameFieldForFsBonusView)bonusView;
			var chooseGameFieldBonus = (ChooseActiveGameFieldForFsBonusDto) bonusGameDto;
			view.TextFreeSpins.ChangeText(chooseGameFieldBonus.FreeSpins);

			return new SeriesAction(
				new ChangeStateAction("static", () => SceneObjectNode.AsNode(bonusView.Scene).FindByControl().StateMachine),
				new ChangeStateAction("play", () => view.BackgroundSound.StateMachine),
				new DelayAction(ChooseActiveGameFieldForFsBonusConstants.RestoringTimeout),
				GetWinItemsAnimation(bonusView, chooseGameFieldBonus.RestoredItems)
			);
		}

		/// <summary>
		/// selectedIndex indexes Items directly, and the cast requires every item to be an
		/// AbstractButtonNode, which the view ensures. Touch is switched off on all items first, so
		/// no second pick can start while the click plays. The clicked item then waits on "click"
		/// and is set to LoseStatic.
		/// </summary>
		public override AbstractIntervalAction BuildItemClickAnimation(BonusViewBase bonusView, int selectedIndex, BonusDtoBase bonusGameDto)
		{
			var viewItemsVisible = bonusView.Items.Select(i => (AbstractButtonNode)i).ToArray();
			AbstractButtonNode clickedViewItem = viewItemsVisible[selectedIndex];

			return new SeriesAction(
				new SetAllItemTouchabilityAction(viewItemsVisible, ParallelActionBuilder.CreateActionBuilder(), false),
				new WaitStateAction(ChooseActiveGameFieldForFsBonusConstants.Click, new StateMachineSource(() => clickedViewItem.StateMachine)),
				new ChangeStateAction(ChooseActiveGameFieldForFsBonusConstants.LoseStatic, () => clickedViewItem.StateMachine));
		}

		/// <summary>
		/// Win and lose animations run side by side. DimmedItems is null unless the DTO was built
		/// for the Finish phase, and a null value yields an empty lose branch.
		/// </summary>
		public override AbstractIntervalAction BuildResponseAnimation(BonusViewBase bonusView, BonusDtoBase bonusGameDto)
		{
			var chooseGameFieldBonus = (ChooseActiveGameFieldForFsBonusDto) bonusGameDto;
			return new ParallelInterval(
				GetWinItemsAnimation(bonusView, chooseGameFieldBonus.PickedItems),
				GetLostItems(bonusView, chooseGameFieldBonus.DimmedItems));
		}

		public override AbstractIntervalAction BuildFinishAnimation(BonusViewBase bonusView, BonusDtoBase bonusGameDto)
		{
			return new WaitStateAction("hide", new StateMachineSource(()=> SceneObjectNode.AsNode(bonusView.Scene).FindByControl().StateMachine));
		}

		/// <summary>
		/// A null dimmedItems array returns an EmptyIntervalAction. If any dimmed item carries a
		/// second-click win, every item goes through the dim animation. Otherwise each item waits
		/// on LoseStatic.
		/// </summary>
		private static AbstractIntervalAction GetLostItems(BonusViewBase bonusView, PrizeItem[] dimmedItems)
		{
			var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
			if (dimmedItems != null)
			{
				if (CheckAdditionalPick(dimmedItems))
				{
					actionBuilder.Add(GetDimmingItemsAnimation(bonusView, dimmedItems));
				}
				else
				{
					foreach (var dimmedItem in dimmedItems)
					{
						ControlNode viewItem = bonusView.Items[dimmedItem.Id];
						actionBuilder.Add(new WaitStateAction(ChooseActiveGameFieldForFsBonusConstants.LoseStatic,
							new StateMachineSource(() => viewItem.StateMachine)));
					}
				}
				return actionBuilder.Build();
			}

			return new EmptyIntervalAction();
		}

		/// <summary>
		/// Each item gets "dim", or "dim_another" when the WinType of its first PrizeWin equals
		/// WinSecondClick. First() needs at least one PrizeWin per item.
		/// </summary>
		private static AbstractIntervalAction GetDimmingItemsAnimation(BonusViewBase bonusView, PrizeItem[] dimmedItems)
		{
			var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
			foreach (var dimmedItem in dimmedItems)
			{
				var prizeWinsBuilder = dimmedItem.PrizeWins;
				var state = "dim";
				if (prizeWinsBuilder.First().WinType == ChooseActiveGameFieldForFsBonusConstants.WinSecondClick)
				{
					state = "dim_another";
				}
				ControlNode viewItem = bonusView.Items[dimmedItem.Id];
				actionBuilder.Add(new WaitStateAction(state, new StateMachineSource(() => viewItem.StateMachine)));
			}
			return actionBuilder.Build();
		}

		/// <summary>
		/// Returns true when any prize win of any dimmed item has WinType "1". An empty array gives
		/// false.
		/// </summary>
		private static bool CheckAdditionalPick(PrizeItem[] dimmedItems)
		{
			return dimmedItems.Any(dimmedItem => dimmedItem.PrizeWins.Any( prizeWins=> prizeWins.WinType  == ChooseActiveGameFieldForFsBonusConstants.WinSecondClick));
		}

		/// <summary>
		/// The render-target frames and the timer are looked up once and shared by every item's
		/// closures. The two frames are the "render" children of the nodes named RT_win and RT_GM.
		/// prizeItems must not be null, because its Length sizes the builder.
		/// </summary>
		private static AbstractIntervalAction GetWinItemsAnimation(BonusViewBase bonusView, PrizeItem[] prizeItems)
		{
			var actionBuilder = ParallelActionBuilder.CreateActionBuilder(prizeItems.Length);
			var renderTargetFrame = bonusView.Scene.BfSearch<AbstractNode>(ChooseActiveGameFieldForFsBonusConstants.RenderTrgetWinState).FindById("render");
			var renderTargetBagua = bonusView.Scene.BfSearch<AbstractNode>(ChooseActiveGameFieldForFsBonusConstants.RenderTrgetGameManiaState).FindById("render");
			var timer = bonusView.Scene.BfSearch<AbstractNode>("timer");
			var viewItemsVisible = bonusView.Items.Select(i => (AbstractNode)i).ToArray();
			for (var i = 0; i < prizeItems.Length; i++)
			{
				var state = ChooseActiveGameFieldForFsBonusConstants.WinStatic;
				var hightState = "win";
				var prizeItem = prizeItems[i];
				var type = prizeItem.PrizeWins.First().WinType;
				// viewItem is declared inside the loop, so each lambda captures its own item
				// rather than the last one.
				var viewItem = viewItemsVisible[prizeItem.Id];
				// An item already in WinAnotherStatic is skipped, so it is not animated a second
				// time.
				if (((ControlNode)viewItem).StateMachine.GetActiveStates().First().Id == ChooseActiveGameFieldForFsBonusConstants.WinAnotherStatic)
				{
					continue;
				}
				
				// For a second-click win a separate series runs in parallel. It plays the timer,
				// shows the RT_GM frame, and switches touch back on for all items so another pick
				// can be made.
				if (type == ChooseActiveGameFieldForFsBonusConstants.WinSecondClick)
				{
					hightState = ChooseActiveGameFieldForFsBonusConstants.WinAnother;
					state = ChooseActiveGameFieldForFsBonusConstants.WinAnotherStatic;
					actionBuilder.Add(new SeriesAction(
						new WaitStateAction("play", new StateMachineSource(() => ((ControlNode)timer).StateMachine)),
						new WaitStateAction(ChooseActiveGameFieldForFsBonusConstants.ShowGameMania, new StateMachineSource(() => ((ControlNode)renderTargetBagua).StateMachine)),
					new SetAllItemTouchabilityAction(viewItemsVisible, ParallelActionBuilder.CreateActionBuilder(), true)));
					
				}
				// Every item that is not skipped goes through the same series. It switches to its
				// highlight state, waits for the frame's show_frame state, then settles into its
				// static state. Both render targets are then reset to "default". For example,
				// WinType "1" gives win_another then win_another_static, and any other type gives
				// win then win_static.
				actionBuilder.Add(new SeriesAction(
					new ChangeStateAction(hightState, () => ((ControlNode)viewItem).StateMachine,false),
					new WaitStateAction(ChooseActiveGameFieldForFsBonusConstants.ShowFrame, new StateMachineSource(() => ((ControlNode)renderTargetFrame).StateMachine)),
					new ChangeStateAction(state, () => ((ControlNode)viewItem).StateMachine,false),
					new ChangeStateAction("default", () => ((ControlNode)renderTargetFrame).StateMachine),
					new ChangeStateAction("default", () => ((ControlNode)renderTargetBagua).StateMachine)));
			}
			return actionBuilder.Build();
		}
	}
}
