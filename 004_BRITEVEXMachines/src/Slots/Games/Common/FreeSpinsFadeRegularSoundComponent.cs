/*
 * Drives the "reels_free_spin" scene object's sound by posting state machine events. It starts
 * with "sound" and fades out with "fade_out", but only during free spins or autospins.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	internal class FreeSpinsFadeRegularSoundComponent : FreeSpinsRegularSoundComponent
	{
		private SceneObject _bgSound;

		protected override void OnInitialize()
		{
			// The object is found once here, and both sound methods post to it later.
			_bgSound = GameEnvironment.RootScene.FindById<SceneObject>((FastString)"reels_free_spin");
		}

		protected override void PlayBgSound()
		{
			// Outside free spins and autospins nothing is posted, so this object's state stays as
			// it was.
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.PostStateMachineEvent((FastString)"sound");
			}
		}

		protected override void StopBgSound()
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				_bgSound.PostStateMachineEvent((FastString)"fade_out");
			}
		}
	}
}
