/*
 * Builds the free-spin and scatter reel animations around a golden-brick progress meter on the
 * last reel. OnStart subscribes to free-spin start and stop and installs CreateScatterAnimation as
 * the lazy animation for two state machine transitions; OnStop unsubscribes. Free-spin start
 * restores the meter and creates a balance animator that the builders then drive, so the builders
 * rely on a round having started. Each builder reads the progressive state with id 2. When that
 * state is inactive, the builder returns a plain animation. When it is active, it adds a meter
 * animation anchored on the brick, wrapped in sound lowering and raising, and runs the balance
 * update alongside the base animation.
 */
using System.Linq;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.CommonGame.ReelRenderObjects;
using ReelsEngine.Regular.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.GameNRE;
using Evtero;
using Evtero.Actions;
using Evtero.Ext.Utils;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Scatters;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzFreespinAnimationComponent : BRITEVEX.Machines.Slots.Components.Animations.FreespinAnimationComponent
	{
		/// <summary>
		/// The icon searched for in the last reel's column to find where the brick animation
		/// starts.
		/// </summary>
		private const int GoldenBrickIconId = 19;

		private readonly Game _game;
		private readonly EnchantedOzEmeraldPanelComponent _panelComponent;
		private readonly EnchantedOzFreeSpinsMultiplierPanelComponent _witchPanel;
		private readonly FreeSpinsSoundWithStatesComponent _soundComponent;
		private readonly MachinesEventAggregator _eventAggregator;

		/// <summary>
		/// Created in OnStartFreeSpins and disposed in OnStopFreeSpins, so each free-spin round
		/// gets its own instance.
		/// </summary>
		private ProgressAnimator _balanceAnimator;

		private GoldenBrickAnimator _animator;
		
		public EnchantedOzFreespinAnimationComponent(Game game, EnchantedOzEmeraldPanelComponent panelComponent, EnchantedOzFreeSpinsMultiplierPanelComponent witchPanel, FreeSpinsSoundWithStatesComponent soundComponent, MachinesEventAggregator eventAggregator)
		{
			_game = game;
			_panelComponent = panelComponent;
			_witchPanel = witchPanel;
			_soundComponent = soundComponent;
			_eventAggregator = eventAggregator;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Bound to the last reel; for example, five reels give index 4.
			_animator = new GoldenBrickAnimator(GameEnvironment.ReelEngine, GameEnvironment.RootScene, GameEnvironment.ReelConfig.ReelCount - 1, GoldenBrickIconId);
		}



		protected override void OnStart()
		{
			base.OnStart();

			GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
			GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;

			var stateMachine = GameEnvironment.GameStateMachine;
			// Both transitions use the same builder, so a plain scatter stop and a stop that
			// begins free spins play the same sequence.
			stateMachine.StopToScatter.SetLazyAnimation<StopToScatter<SpinResponseEx>>(CreateScatterAnimation);
			stateMachine.StopToBeginFreeSpin.SetLazyAnimation<StopToBeginFreeSpin<SpinResponseEx>>(CreateScatterAnimation);

		}


		protected override void OnStop()
		{
			GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
			GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
			base.OnStop();
		}

		private void OnStartFreeSpins(SpinResponseEx spinResponseEx)
		{
			var progState = spinResponseEx.ProgressiveStates[1];
			// Puts the meter back at the stored progress and the round's accumulated free-spin
			// amount. The new balance animator starts from that amount and feeds the animator's
			// SetBalance.
			_animator.Restore(progState.currentProgress, spinResponseEx.FreeSpinsAmount);

			_balanceAnimator = new ProgressAnimator(_game, spinResponseEx.FreeSpinsAmount, _animator.SetBalance);
		}

		private void OnStopFreeSpins(SpinResponseEx spinResponseEx)
		{
			_animator.Reset();
			_balanceAnimator.Dispose();
		}

		protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			var animation = new SequenceAction(
				base.CreateFreeSpinAnimation(apb, response),
				RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration)
				);

			// First throws if no progressive state has id 2.
			var progState = response.ProgressiveStates.First(p => p.id == 2);

			if (!progState.isActive)
				return new ParallelAction(
					animation,
					_witchPanel.BuildBottomPanelAnimation(response)
					);

			var anim = new ParallelAction(
				animation,
				new FuncAction(() =>
				{
					// Runs once when the parallel action starts: it sets the fraction flag and
					// animates the balance to FreeSpinsAmount over a duration of 500.
					_animator.SetFractFlag(response.FreeSpinsAmount);
					_balanceAnimator.Animate(response.FreeSpinsAmount, 500);
				})
				);

			// The row index of the brick on the last reel, or -1 when the brick is absent.
			var anchor = response.ViewReels[GameEnvironment.ReelConfig.ReelCount - 1].IndexOf(GoldenBrickIconId);

			// The meter animation is skipped when there is no brick, or when there are no
			// checkpoints and the meter is already full (currentProgress equals progressiveSize).
			if (anchor == -1 || ((progState.checkpoints == null || progState.checkpoints.Length == 0) && progState.currentProgress == progState.progressiveSize))
				return anim;

			// The default uses the first active progressive state's progress, which need not be
			// the one with id 2.
			var progressAnim = _animator.CreateAnimation(anchor, response.ProgressiveStates.First(p => p.isActive).currentProgress);

			if (progState.checkpoints != null && progState.checkpoints.Length > 0)
			{
				// Only the first "FREE_SPIN_REEL_CHANGE" checkpoint is used, and its value must
				// parse as an int or int.Parse throws.
				var checkpoints = progState.checkpoints.Where(p => p.winType == "FREE_SPIN_REEL_CHANGE").ToArray();
				if (checkpoints.Length > 0)
					progressAnim = _animator.CreateAnimation(anchor, progState.currentProgress, int.Parse(checkpoints[0].value), response.ViewReels);
			}

			


			// Lowers the sound and disables the bottom panel for the meter animation, restores
			// both afterwards, and only then plays the reels together with the balance update.
			return new SequenceAction(

				new FuncAction(() =>
				{
					_soundComponent.LowSound();
				}),
				new FuncAction(() =>
				{
					_eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
				}),
				progressAnim,
				new FuncAction(() =>
				{
					_eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
				}),
				new FuncAction(() =>
				{
					_soundComponent.HighSound();
				}),
				anim
				);
		}

		/// <summary>
		/// Mirrors CreateFreeSpinAnimation, with three differences: the base is emerald addition
		/// followed by scatter lines, an inactive state returns that base alone, and the bottom
		/// panel is not toggled.
		/// </summary>
		private AbstractIntervalAction CreateScatterAnimation(SpinResponseEx response)
		{


			var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

			var animation = new SequenceAction(
				_panelComponent.BuildAddEmeraldsAction(response),
				apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel())
				);

			var progState = response.ProgressiveStates.First(p => p.id == 2);

			if (!progState.isActive)
				return animation;

			var anim = new ParallelAction(
				animation,
				new FuncAction(() =>
				{
					_animator.SetFractFlag(response.FreeSpinsAmount);
					_balanceAnimator.Animate(response.FreeSpinsAmount, 500);
				})
				);

			var anchor = response.ViewReels[GameEnvironment.ReelConfig.ReelCount - 1].IndexOf(GoldenBrickIconId);

			if (anchor == -1 || ((progState.checkpoints == null || progState.checkpoints.Length == 0) && progState.currentProgress == progState.progressiveSize))
				return anim;

			var progressAnim = _animator.CreateAnimation(anchor, response.ProgressiveStates.First(p => p.isActive).currentProgress);

			if (progState.checkpoints != null && progState.checkpoints.Length > 0)
			{
				var checkpoints = progState.checkpoints.Where(p => p.winType == "FREE_SPIN_REEL_CHANGE").ToArray();
				if (checkpoints.Length > 0)
					progressAnim = _animator.CreateAnimation(anchor, progState.currentProgress, int.Parse(checkpoints[0].value), response.ViewReels);
				else
				{
					// Checked only when no reel-change checkpoint exists, so reel change wins when
					// both kinds are present. A "START_MINI_GAME" checkpoint switches to the final
					// animation.
					checkpoints = progState.checkpoints.Where(p => p.winType == "START_MINI_GAME").ToArray();
					if (checkpoints.Length > 0)
						progressAnim = _animator.CreateFinalAnimation(anchor, progState.currentProgress);
				}
			}

			return new SequenceAction(

				new FuncAction(() =>
				{
					_soundComponent.LowSound();
				}),

				progressAnim,
				new FuncAction(() =>
				{
					_soundComponent.HighSound();
				}),
				anim
				);
		}

	}
}
