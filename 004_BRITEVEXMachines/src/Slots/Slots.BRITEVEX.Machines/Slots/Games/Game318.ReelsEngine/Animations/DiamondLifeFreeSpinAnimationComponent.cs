/*
 * Free-spin animations for the Game318 free-fall slot. On initialization the state machine is cast
 * to the free-fall machine and lazy animations are attached to the respin transitions. Entering a
 * respin from a free or gift spin shows the win lines and then clears them. Leaving a respin plays
 * an explode action that compares the previous response's wins and reels with the new reels. Start
 * and stop subscribe and unsubscribe the cheat-area toggles on free-spin start and end.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.FreeFall;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using BRITEVEX.Machines.Slots.Games.Game318.Actions;
using Evtero;
using Evtero.Actions;
using Evtero.States;
using ReelsEngine.BaseGame.Config;
using System.Linq;
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game318.Animations
{
	/// <summary>
	/// Class DiamondLife free spin animation component.
	/// </summary>
	internal class DiamondLifeFreeSpinAnimationComponent : FreeSpinAnimationComponent
	{
		private readonly MachinesEventAggregator _machinesEventAggregator;
		public DiamondLifeFreeSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator)
		{
			_machinesEventAggregator = machinesEventAggregator;
		}
		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The cast yields null if the state machine is not a FreeFallGameStateMachine, and the
			// next method would then throw a NullReferenceException.
			AppendRespinAnimations(StateMachine as FreeFallGameStateMachine<SpinResponseEx>);
		}

		private void AppendRespinAnimations(FreeFallGameStateMachine<SpinResponseEx> ffsm)
		{
			// Lazy animations are built on each transition from that transition's response, so
			// they reflect the current reels.
			ffsm.FreeSpinToRespin.SetLazyAnimation(
				r => CreateRespinAnimation(r, GameEnvironment.GameConfig.FreeSpinConfig)
				);
			// RespinToFreeSpin and RespinToStop use the regular sound model, while
			// RespinToGiftSpin uses the free-spin sound model.
			ffsm.RespinToFreeSpin.SetLazyAnimation(
				r => GetExplodeAnimation(ffsm, r, GetRegularSoundModel())
				);
			ffsm.RespinToStop.SetLazyAnimation(
				r => GetExplodeAnimation(ffsm, r, GetRegularSoundModel())
				);

			ffsm.GiftSpinToRespin.SetLazyAnimation(
				r => CreateRespinAnimation(r, GameEnvironment.GameConfig.GiftSpinConfig)
				);
			ffsm.RespinToGiftSpin.SetLazyAnimation(
				r => GetExplodeAnimation(ffsm, r, GameEnvironment.FreeSpinSoundModel)
				);
		}

		/// <summary>
		/// The previous response from the Respin state supplies the win lines and reels that
		/// produced the respin; r.ViewReels are the reels that follow. The free-spin config is used
		/// for every caller.
		/// </summary>
		private SlotExplodeAction GetExplodeAnimation(FreeFallGameStateMachine<SpinResponseEx> ffsm, SpinResponseEx r, ReelsEngine.IReelSoundModel soundModel)
		{
			return new SlotExplodeAction(GameEnvironment.ReelEngine as FreeFallReelsEngine,
				ffsm.Respin.PreviousResponse.WinLines,
				ffsm.Respin.PreviousResponse.ViewReels,
				r.ViewReels,
				GameEnvironment.GameConfig.FreeSpinConfig,
				soundModel,
				Params.WildIcons);
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Each handler added here is removed in OnStop, so repeated start/stop cycles do not
			// stack subscriptions.
			GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
			GameEnvironment.SlotState.BeforeStopFreeSpins += OnEndFreeSpins;
		}

		protected override void OnStop()
		{
			base.OnStop();
			GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
			GameEnvironment.SlotState.BeforeStopFreeSpins -= OnEndFreeSpins;
		}

		private void OnEndFreeSpins(SpinResponseEx spinResponseEx)
		{
			// The cheat area is re-enabled just before free spins stop, mirroring the disable that
			// happens on start.
			_machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
		}

		private void OnStartFreeSpins(SpinResponseEx spinResponseEx)
		{
			_machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
		}

		/// <summary>
		/// Uses the free-spin sound model's start sound together with the spin config passed in.
		/// </summary>
		protected override AbstractIntervalAction CreateStartSpinAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, ISpinConfig spinConfig)
		{
			return new StartSpinAction(GameEnvironment.ReelEngine,
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.GameConfig.AnticipationConfig,
				GameEnvironment.LineRenderObject,
				GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
				spinConfig);
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ISpinConfig spinConfig, ReelsEngine.IReelSoundModel soundModel)
		{
			return new SlotStopAction(GameEnvironment.ReelEngine, response.ViewReels, spinConfig, soundModel);
		}

		protected override AbstractIntervalAction CreateScatterAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			var line = response.WinLines.FirstOrDefault(
				p => p.LineIndex == 0 && Params.ScatterIcons.Contains(response.ViewReels[p.IconsIndexes.First() % GameEnvironment.ReelConfig.ReelCount][p.IconsIndexes.First() / GameEnvironment.ReelConfig.ReelCount]));

			// A scatter win plays the begin-free-spin line action; otherwise the regular respin
			// line animation runs with the free-spin config.
			return line != null
				? new DiamondLifeBeginFreeSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig, "repeated", GameEnvironment.FreeSpinSoundModel.GetWinSound(), GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), Params.ScatterIcons)
				: CreateRespinAnimation(response, GameEnvironment.GameConfig.FreeSpinConfig);
		}

		protected override AbstractIntervalAction CreateFreeSpinAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			// Returns an empty action, so nothing plays for this step in this game; the same holds
			// for gift free spins below.
			return new EmptyAction();
		}

		protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
		{
			return new EmptyAction();
		}

		/// <summary>
		/// The first free spin (IsBegin) plays nothing. Later spins play the line action and then
		/// clear the rendered lines, in series.
		/// </summary>
		private AbstractIntervalAction CreateRespinAnimation(SpinResponseEx r, ISpinConfig config)
		{
			if (r.FreeSpins.IsBegin)
			{
				return new EmptyAction();
			}

			return new SeriesAction(
				new DiamondLifeFreeSpinLineAction(
					GameEnvironment.ReelEngine,
					r.ViewReels,
					r.WinLines,
					GameEnvironment.LineModel,
					GameEnvironment.LineRenderObject,
					config,
					GameEnvironment.FreeSpinSoundModel.GetWinSound(),
					FsSound),
				new ClearLinesAction(GameEnvironment.LineRenderObject));
		}
	}
}
