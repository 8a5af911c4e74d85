/*
 * Posts "low_sound" to an ancestor state machine requiring that state; without such an ancestor,
 * the sound is simply stopped.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class LowSoundAction : BaseSoundAction
	{
		public LowSoundAction(BaseSoundSceneObject sound)
			: base(sound, false)
		{
		}

		protected override string StateName
		{
			get { return "low_sound"; }
		}

		protected override void ExecuteSoundAction()
		{
			Sound.Stop();
		}
	}
}
