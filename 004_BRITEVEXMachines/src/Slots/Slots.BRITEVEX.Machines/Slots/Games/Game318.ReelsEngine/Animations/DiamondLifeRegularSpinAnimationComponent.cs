/*
 * Regular-spin animations for the Game318 free-fall slot. Initialization attaches lazy animations
 * to the regular-spin respin transitions. Entering a respin shows win lines, using the autospin
 * variant while autospins run. Leaving a respin plays the explode action against the previous
 * response. The RegularSpinToIdle animation is removed. The start, stop and line animations are
 * replaced with the game's own actions.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.FreeFall;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using BRITEVEX.Machines.Slots.Games.Game318.Actions;
using Evtero.Actions;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using System;
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game318.Animations
{
	internal class DiamondLifeRegularSpinAnimationComponent : RegularSpinAnimationComponent
	{
		protected override void OnInitialize()
		{
			base.OnInitialize();
			var ffsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;

			AppendRespinAnimations(ffsm);
		}

		private void AppendRespinAnimations(FreeFallGameStateMachine<SpinResponseEx> ffsm)
		{
			// The method group GetRegularSoundModel is passed as the factory, so the sound model
			// is resolved when the line animation is built.
			ffsm.RegularSpinToRespin.SetLazyAnimation(
				r => GetRegularSpinToRespinLineAnimation(r, GetRegularSoundModel)
				);

			ffsm.RespinToRegularSpin.SetLazyAnimation(r =>
				new SlotExplodeAction(GameEnvironment.ReelEngine as FreeFallReelsEngine,
				ffsm.Respin.PreviousResponse.WinLines,
				ffsm.Respin.PreviousResponse.ViewReels,
				r.ViewReels,
				GetRegularSpinConfig(),
				GetRegularSoundModel(),
				Params.WildIcons)
				);
			// Null means no animation plays when a regular spin goes straight to idle.
			ffsm.RegularSpinToIdle.Animation = null;
		}

		/// <summary>
		/// Passes a null action plan builder; both overrides below ignore it.
		/// </summary>
		private AbstractIntervalAction GetRegularSpinToRespinLineAnimation(
			SpinResponseEx response, Func<ReelsEngine.IReelSoundModel> soundsFactory)
		{
			if (!GameEnvironment.SlotState.IsAutospins)
			{
				return CreateLineAnimation(null, response, soundsFactory);
			}
			return CreateAutoSpinsLineAnimation(null, response, soundsFactory);
		}

		/// <summary>
		/// Ignores both apb and soundModelFactory and takes the win sound from GetRegularSoundModel
		/// directly.
		/// </summary>
		protected override AbstractIntervalAction CreateLineAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response, Func<ReelsEngine.IReelSoundModel> soundModelFactory)
		{
			return new DiamondLifeRegularSpinLineAction(GameEnvironment.ReelEngine,
				response.ViewReels,
				response.WinLines,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				GetRegularSpinConfig(),
				"repeated",
				Params.WildIcons,
				GetRegularSoundModel().GetWinSound()
				);
		}

		/// <summary>
		/// Unlike the manual line animation, this uses the free-spin config and takes the win sound
		/// from the supplied factory.
		/// </summary>
		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response, Func<ReelsEngine.IReelSoundModel> soundModelFactory)
		{
			return new DiamondLifeAutoSpinAction(GameEnvironment.ReelEngine,
				response.ViewReels,
				response.WinLines,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				GameEnvironment.GameConfig.FreeSpinConfig,
				soundModelFactory().GetWinSound(),
				FsSound);
		}

		protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, ReelsEngine.BaseGame.BaseActionPlanBuilder apb)
		{
			// The start-spin action is rebuilt lazily on every transition from idle to a spin
			// request, using the regular sound model and regular spin config.
			sm.IdleToMakeRequest.SetLazyAnimation(
				() => new StartSpinAction(
					GameEnvironment.ReelEngine,
					GameEnvironment.AnticipatorActivator,
					GameEnvironment.GameConfig.AnticipationConfig,
					GameEnvironment.LineRenderObject,
					GetRegularSoundModel().GetStartSpinSound(),
					GetRegularSpinConfig())
				);
		}

		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
		{
			return new SlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel());
		}
	}
}
