/*
 * Instead of playing a component directly, this variant posts "sound" and "stop_sound" events to
 * the state machine of the reels_free_spin object. The free-spin or autospin condition is the
 * same. Its OnInitialize sets only its own _bgSound field and does not call the base version.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components
{
	internal class FreeSpinsRegularSoundWithStatesComponent: FreeSpinsRegularSoundComponent
	{
		private SceneObject _bgSound;

		protected override void OnInitialize()
		{
			_bgSound = GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("reels_free_spin"));
		}

		protected override void PlayBgSound()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.PostStateMachineEvent(FastString.Make("sound"));
			}
		}

		protected override void StopBgSound()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.PostStateMachineEvent(FastString.Make("stop_sound"));
			}
		}
	}
}
