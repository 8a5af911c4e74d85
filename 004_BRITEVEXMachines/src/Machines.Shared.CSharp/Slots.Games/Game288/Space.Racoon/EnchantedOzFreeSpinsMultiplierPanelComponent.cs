/*
 * Drives the witch-themed bottom panel during free spins, showing the spin win, total win, balance
 * and multiplier. Initialization finds the panel's scene objects and registers the spin/stop
 * presenter, plus autospin when it is enabled for the game. A free-spin start switches the panel
 * to "witch" and resets the values, unless the round is progressive spins; the end switches it
 * back to "emerald". BuildBottomPanelAnimation, used by the free-spin animation component, moves
 * the totals forward as soon as it is called and then animates the display toward them. Bonus-game
 * ends add to the total directly.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.RoboSlots.API.Model;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.Common.Model;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzFreeSpinsMultiplierPanelComponent : BottomPanelComponentBase
	{
		private readonly Game _game;
		private readonly GameSession _gameSession;
		private readonly MachinesEventAggregator _eventAggregator;
		private readonly BetManager _betManager;
		private SceneObject _sceneHolder;
		private CustomSpinStopPanel _spinStopPanel;
		private FreeSpinBottomPanel _panel;
		private ProgressAnimator _balanceAnimator;
		/// <summary>
		/// Together with _balance, this is the target value; both are updated when an animation is
		/// built, before the display catches up.
		/// </summary>
		private double _totalWin;
		private double _balance;
		private SceneObject _multiplier;
		private readonly AutospinFeature _autospinFeature;
		private IBottomPanelButtonsPresenter _spinStopPresenter;

		public EnchantedOzFreeSpinsMultiplierPanelComponent(BetManager betManager, Game game, GameSession gameSession, MachinesEventAggregator eventAggregator, AutospinFeature autospinFeature)
			: base(eventAggregator)
		{
			_game = game;
			_gameSession = gameSession;
			_eventAggregator = eventAggregator;
			_betManager = betManager;
			_autospinFeature = autospinFeature;
		}
		protected override void Show()
		{
		}

		protected override void Hide()
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_sceneHolder = GameEnvironment.RootScene.BFSearch<SceneObject>(_S.bottom_panel);
			_panel = new FreeSpinBottomPanel(_sceneHolder);
			_balanceAnimator = new ProgressAnimator(_game, _gameSession.Balance, v => _panel.SetBalance(v));
			var spinStopBtn = GameEnvironment.RootScene.BFSearch<Button>(_S.spinWitch_btn);
			_spinStopPanel = new CustomSpinStopPanel(spinStopBtn);
			_spinStopPresenter = new SpinStopPresenter(ItemFactory, _spinStopPanel, _spinStopPanel, this, BottomPanelSounds, _eventAggregator);
			RegisterSpinBlock(_spinStopPresenter);
			_multiplier = GameEnvironment.RootScene.BFSearch<SceneObject>(_S.multiplier_anim);
			// The autospin presenter is registered only when autospin is enabled for this GameId.
			if (_autospinFeature.IsAutospinEnable(GameId))
				RegisterAutospin(new AutoSpinPresenter(ItemFactory, _spinStopPanel, this, _autospinFeature.GetAutospinValues(GameId), _autospinFeature, this, _eventAggregator));
		}

		protected override void OnDispose()
		{
			_balanceAnimator.Dispose();
			base.OnDispose();
		}

		protected override bool HandleEvent(IEvent e)
		{
			if (e is BonusGameEndedEvent)
			{
				// Adds both the bonus game's win and the current response's win; for example, 100
				// plus 20 raises the total by 120.
				_totalWin += (e as BonusGameEndedEvent).WinAmount;
				_totalWin += StateMachine.MakeRequest.CurrentResponse.WinAmount;
				// Like every SetWin and SetTotalWin call here, this passes whether the current bet
				// is below 1.0.
				_panel.SetTotalWin(_totalWin, _betManager.CurrentBet.Value < 1.0);
			}
			return base.HandleEvent(e);
		}

		protected override void OnStart()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
			GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
			StateMachine.MakeRequest.Entering += OnStartMakeRequest;
			base.OnStart();
		}

		protected override void OnStop()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
			GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
			StateMachine.MakeRequest.Entering -= OnStartMakeRequest;
			base.OnStop();
		}


		private void OnStartFreespins(SpinResponseEx spinResponseEx)
		{
			// Progressive-spin rounds leave the panel untouched at start.
			if (EnchantedOzUtils.IsProgressiveSpins(spinResponseEx))
				return;

			_sceneHolder.PostStateMachineEvent("witch");
			_eventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
			_eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
			ResetValues(spinResponseEx);
		}

		private void OnEndFreespins(SpinResponseEx spinResponseEx)
		{
			// Unlike the start handler, this has no progressive check, so it always posts
			// "emerald".
			_sceneHolder.PostStateMachineEvent("emerald");
			_eventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
			_eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
		}

		private void OnStartMakeRequest()
		{
			// Each new spin request clears the per-spin win display to 0.
			_panel.SetWin(0, _betManager.CurrentBet.Value < 1.0);
		}

		private void ResetValues(SpinResponseEx current)
		{
			// The total starts from FreeSpinsAmount so that wins already collected carry over, and
			// the balance is snapshotted from the session.
			_totalWin = current.FreeSpinsAmount;
			_balance = _gameSession.Balance;
			_panel.SetWin(0, _betManager.CurrentBet.Value < 1.0);
			_panel.SetTotalWin(_totalWin, _betManager.CurrentBet.Value < 1.0);
			_panel.SetBalance(_gameSession.Balance);
			_panel.SetMultiplier(current.FreeSpinsMultiplier);

			var holders = _sceneHolder.FindAllById<TextSceneObject>(_S.multiplier_text);

			foreach (var h in holders)
			{
				// Every multiplier text in the panel gets the same "X"-prefixed value.
				h.Text = "X" + current.FreeSpinsMultiplier.ToCommaSeparatedString();
			}
		}

		public AbstractIntervalAction BuildBottomPanelAnimation(SpinResponseEx response)
		{
			// A spin with no win lines only waits NoWinDelay and leaves the totals unchanged.
			if (response.WinLines.Count == 0)
				return new EmptyAction().WithDuration((float)GameEnvironment.GameConfig.FreeSpinConfig.NoWinDelay);

			var multipliedWin = response.WinAmount;

			// The unmultiplied win is shown first; for example, WinAmount 300 with multiplier 3
			// counts up to 100, then on to 300.
			var win = multipliedWin / response.FreeSpinsMultiplier;

			var onePlayerWin = win;
			var startTotalWin = _totalWin;
			// The targets advance immediately, and the start values captured above give each
			// count-up its starting point.
			_totalWin += multipliedWin;
			var startBalance = _balance;
			_balance += multipliedWin;
			const int duration = 500;

			var linearPickingWin1 = new InterpolateAction<double>().WithParameters(duration, 0, onePlayerWin, MathHelper.LinearInterpolation);
			linearPickingWin1.ValueChange += v => _panel.SetWin(v, _betManager.CurrentBet.Value < 1.0);


			AbstractIntervalAction multiplierAnim = new EmptyAction();
			// The multiplier effect plays only for multipliers above 1. It waits for the play
			// state's enter-action duration, then returns to the default state.
			if (response.FreeSpinsMultiplier > 1)
			{
				var animDuration = _multiplier.StateMachine.FindStateById(_S.playState).EnterAction.Duration;
				multiplierAnim = new SequenceAction(
					new FuncAction(() => _multiplier.PostStateMachineEvent(_S.playState)), 
					new EmptyAction().WithDuration(animDuration),
					new FuncAction(() => _multiplier.PostStateMachineEvent(_S.@default))
				);

			}

			var linearPickingWin2 = new InterpolateAction<double>().WithParameters(duration, onePlayerWin, multipliedWin, MathHelper.LinearInterpolation);
			linearPickingWin2.ValueChange += v => _panel.SetWin(v, _betManager.CurrentBet.Value < 1.0);
			var totalWin = new InterpolateAction<double>().WithParameters(duration, startTotalWin, startTotalWin + multipliedWin, MathHelper.LinearInterpolation);
			totalWin.ValueChange += v => _panel.SetTotalWin(v, _betManager.CurrentBet.Value < 1.0);
			var balance = new InterpolateAction<double>().WithParameters(duration, startBalance, _balance, MathHelper.LinearInterpolation);
			balance.ValueChange += v => _panel.SetBalance(v);
			var parallel = new ParallelAction(totalWin, balance);

			// The spin button stays disabled through all count-ups and a further 750 pause, then
			// is re-enabled.
			return new SequenceAction(
				new FuncAction(() =>
				{
					_spinStopPresenter.Item.Disable();
				}),
				linearPickingWin1,
				multiplierAnim,
				linearPickingWin2,
				parallel,
				new EmptyAction().WithDuration(750),
				new FuncAction(() =>
				{
					_spinStopPresenter.Item.Enable();
				})
				);
		}
	}
}
