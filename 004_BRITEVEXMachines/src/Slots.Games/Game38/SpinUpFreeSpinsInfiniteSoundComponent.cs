/*
 * Plays a looping background sound taken from the reels_free_spin_bg scene while free spins or
 * autospins run. A HoldAction built from the start and stop callbacks is held when free spins or
 * autospins start, and released when they stop. The sound is stopped when the Scatter state is
 * entered and restarted when it exits, if either mode is active. During four free-spin states the
 * sound object is attached to the environment's tickable object and detached on exit.
 */
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using Evtero.Scene;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpFreeSpinsInfiniteSoundComponent : SlotComponentBase
	{
		private BaseSoundSceneObject _bgSound;
		private HoldAction _soundHoldAction;

		protected override void OnInitialize ()
		{
			var bgScene = GameEnvironment.RootScene.BFSearch<SceneObject> ("reels_free_spin_bg");
			// First() throws if the scene holds no sound object, so initialization fails in that
			// case.
			_bgSound = bgScene.FindByType<BaseSoundSceneObject> ().First ();
			_bgSound.Loop = true;
			_soundHoldAction = new HoldAction (StartBgSound, EndBgSound);

			GameEnvironment.SlotState.StartFreeSpins += _ => _soundHoldAction.Hold ();
			GameEnvironment.SlotState.StopFreeSpins += _ => _soundHoldAction.Release ();
			GameEnvironment.SlotState.StartAutospins += () => _soundHoldAction.Hold ();
			GameEnvironment.SlotState.StopAutospins += () => _soundHoldAction.Release ();
			
			// Stop on entering and restart on exit bracket the Scatter state.
			StateMachine.Scatter.Entering += PlayIconSound;
			StateMachine.Scatter.Exited += RestoreBackgroundSound;
			// Each Entering/Exited pair adds and then removes the sound object as a child of the
			// tickable object for the span of that state.
			StateMachine.BeginFreeSpins.Entering += PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.Exited += ReleaseBackgroundMusic;
			StateMachine.FreeSpinRecovery.Entering += PreserveBackgroundMusic;
            StateMachine.FreeSpinRecovery.Exited += ReleaseBackgroundMusic;
			StateMachine.BeginGiftSpins.Entering += PreserveBackgroundMusic;
            StateMachine.BeginGiftSpins.Exited += ReleaseBackgroundMusic;
			StateMachine.EndOfFreeSpins.Entering += PreserveBackgroundMusic;
            StateMachine.EndOfFreeSpins.Exited += ReleaseBackgroundMusic;

            // This starts the sound directly, outside the HoldAction.
            StateMachine.BeginFreeSpins.Entered += StartBgSound;
        }

        private void PreserveBackgroundMusic()
		{
            GameEnvironment.TickableObject.AddChild(_bgSound);
		}

        private void ReleaseBackgroundMusic()
        {
            GameEnvironment.TickableObject.RemoveChild(_bgSound);
        }

		protected void RestoreBackgroundSound ()
		{
			// When neither mode is active, the sound stopped on entering Scatter stays silent.
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins) {
				StartBgSound ();
			}
		}

		protected void PlayIconSound ()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins) {
				EndBgSound ();
			}
		}

		protected virtual void StartBgSound ()
		{
			_bgSound.Play ();
		}

		protected virtual void EndBgSound ()
		{
			_bgSound.Stop ();
		}
	}
}
