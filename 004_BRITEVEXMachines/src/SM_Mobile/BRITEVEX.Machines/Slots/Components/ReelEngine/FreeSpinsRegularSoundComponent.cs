/*
 * Plays the sound on the scene's reels_free_spin object when a spin request begins and stops it
 * when the reels reach Stop. Both steps happen only while free spins or autospins are active. The
 * sound is the first component of that scene object, and both handlers are virtual so variants can
 * replace them.
 */
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components
{
	public class FreeSpinsRegularSoundComponent : SlotComponentBase
	{
		private BaseSoundSceneObject _bgSound;

		protected override void OnInitialize()
		{
			_bgSound = (GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("reels_free_spin")).Components.All[0]) as BaseSoundSceneObject;
		}
		protected override void OnStart()
		{
			StateMachine.MakeRequest.Entering += PlayBgSound;
			StateMachine.Stop.Entered += StopBgSound;
		}

		protected override void OnStop()
		{
			StateMachine.MakeRequest.Entering -= PlayBgSound;
			StateMachine.Stop.Entered -= StopBgSound;
		}

		protected virtual void PlayBgSound()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.Play();
			}
		}

		protected virtual void StopBgSound()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.Stop();
			}
		}
	}
}
