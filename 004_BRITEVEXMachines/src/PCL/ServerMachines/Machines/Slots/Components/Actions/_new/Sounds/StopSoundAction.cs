/*
 * Stops a sound, preferring to post "stop" to an ancestor state machine requiring it, else calling
 * Stop directly.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Sounds
{
	internal class StopSoundAction : BaseSoundAction
	{
		protected override string StateName
		{
			get { return "stop"; }
		}

		public StopSoundAction(BaseSoundSceneObject sound)
			: base(sound, true)
		{
		}

		protected override void ExecuteSoundAction()
		{
			Sound.Stop();
		}
	}
}
