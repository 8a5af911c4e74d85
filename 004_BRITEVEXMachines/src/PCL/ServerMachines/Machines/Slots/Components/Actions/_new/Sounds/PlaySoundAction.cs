/*
 * Plays a sound, preferring to post "sound" to an ancestor state machine requiring it, else
 * calling Play directly.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class PlaySoundAction : BaseSoundAction
	{
		protected override string StateName
		{
			get { return "sound"; }
		}

		public PlaySoundAction(BaseSoundSceneObject sound)
			: base(sound, false)
		{
		}

		protected override void ExecuteSoundAction()
		{
			Sound.Play();
		}
	}
}
