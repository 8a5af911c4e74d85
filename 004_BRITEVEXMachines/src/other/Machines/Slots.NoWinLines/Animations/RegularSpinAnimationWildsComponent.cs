/*
 * Sets up the regular-spin animation component for wild-aware no-win-lines games. It attaches the
 * start-spin animation to the idle-to-request transition. It also swaps the regular and auto-spin
 * line animations for the wild-aware no-win-lines actions, built from the spin response's view
 * reels and win lines.
 */
using System;
using Autofac;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
	internal class RegularSpinAnimationWildsComponent : RegularSpinAnimationComponent
	{
		protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
		{
			// A factory lambda is passed instead of an action, so the GameEnvironment values are
			// read each time it is invoked, not when this method runs.
			sm.IdleToMakeRequest.SetLazyAnimation(()=>new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator,
				GameEnvironment.GameConfig.AnticipationConfig,
				GameEnvironment.LineRenderObject,
				GetRegularSoundModel().GetStartSpinSound(),
				GetRegularSpinConfig()));
		}

		protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response,
			Func<IReelSoundModel> soundModelFactory)
		{
			// Regular spins use the regular spin config, the "repeated" animation name and the
			// regular sound model's win sound.
			return new RegularSpinNoWinLineWildsAction(GameEnvironment.ReelEngine,
				response.ViewReels,
				response.WinLines,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				GetRegularSpinConfig(),
				"repeated", Params.WildIcons, GetRegularSoundModel().GetWinSound());
		}

		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response,
			Func<IReelSoundModel> soundModelFactory)
		{
			// Auto spins use the free-spin config and the win sound from soundModelFactory.
			// FsSound is passed as the sound lowered around a wild animation, and the animation
			// name is left empty.
			return new AutoSpinNoWinLineWildsAction(GameEnvironment.ReelEngine,
				response.ViewReels,
				response.WinLines,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				GameEnvironment.GameConfig.FreeSpinConfig,
				soundModelFactory().GetWinSound(),
				FsSound,
				Params.WildIcons,
				string.Empty);
		}
	}
}
