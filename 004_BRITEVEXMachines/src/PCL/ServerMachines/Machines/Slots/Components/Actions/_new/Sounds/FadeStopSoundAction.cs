/*
 * Stops a sound by posting "fade_out" to an ancestor state machine that requires it, otherwise by
 * calling Stop directly.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class FadeStopSoundAction : BaseSoundAction
	{
		public FadeStopSoundAction(BaseSoundSceneObject sound)
			: base(sound, true)
		{
		}

		protected override string StateName
		{
			get { return "fade_out"; }
		}

		protected override void ExecuteSoundAction()
		{
			Sound.Stop();
		}
	}
}
